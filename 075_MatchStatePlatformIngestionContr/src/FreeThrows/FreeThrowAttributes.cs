/*
 * Free-throw attributes and FreeThrowEvent. Points is a plain int that reads 0 when unset.
 * Success, attempt sequence, qualifiers, FoulId and the assister flag are all nullable.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.FreeThrows;

public sealed class FreeThrowAttributes : AttributesBase
{
    public int Points { get; set; }
    public bool? IsSuccessful { get; set; }
    public int? AttemptSequence { get; set; }
    public FreeThrowQualifier[]? Qualifiers { get; set; }

    public string? FoulId { get; set; }

    public bool? HasAssister { get; set; }
}

public sealed class FreeThrowEvent : BasketballEvent<FreeThrowAttributes>;
