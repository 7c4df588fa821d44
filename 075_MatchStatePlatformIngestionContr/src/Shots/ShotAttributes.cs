/*
 * Shot attributes and ShotEvent. Points is a plain int that reads 0 when unset. Success, type,
 * qualifiers and the assister and blocker flags are nullable and may be absent.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Shots;

public sealed class ShotAttributes : AttributesBase
{
    public int Points { get; set; }
    public bool? IsSuccessful { get; set; }
    public ShotType? Type { get; set; }
    public ShotQualifier[]? Qualifiers { get; set; }
    public bool? HasAssister { get; set; }
    public bool? HasBlocker { get; set; }
}

public sealed class ShotEvent : BasketballEvent<ShotAttributes>;
