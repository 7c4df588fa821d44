/*
 * Foul attributes and FoulEvent: free throws awarded, foul type, qualifiers, and whether a fouled
 * participant is present. Every field is nullable.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;

public sealed class FoulAttributes : AttributesBase
{
    public int? FreeThrowsAwarded { get; set; }
    public FoulType? Type { get; set; }
    public FoulQualifier[]? Qualifiers { get; set; }
    public bool? HasFoulOn { get; set; }
}

public sealed class FoulEvent : BasketballEvent<FoulAttributes>;
