/*
 * Quality score, flag and error lists for an event's audit record, with per-attribute breakdowns
 * held in EventAttributeError.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public sealed class Confidence
{
    public float Score { get; set; }
    public bool Flagged { get; set; }
    /// <summary>
    /// Both arrays start null rather than empty, so readers must check them before iterating.
    /// </summary>
    public string[] Errors { get; set; } = null!;
    public EventAttributeError[] AttributeErrors { get; set; } = null!;
}

public sealed class EventAttributeError
{
    public string Key { get; set; } = null!;
    public string[] Errors { get; set; } = null!;
    public float Score { get; set; }
}
