namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

/// <summary>
/// Period an event falls in, given by its type, number and status.
/// </summary>
public sealed class Period
{
    public PeriodType Type { get; set; }
    public int Number { get; set; }
    public PeriodStatus Status { get; set; }
}
