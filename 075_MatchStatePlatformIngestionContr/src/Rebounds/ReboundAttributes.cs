/*
 * Rebound attributes and ReboundEvent: rebound type, the optional string ids ShotId and
 * FreeThrowId, and whether a rebounder is present.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Rebounds;

public sealed class ReboundAttributes : AttributesBase
{
    public ReboundType? Type { get; set; }

    public string? ShotId { get; set; }
    public string? FreeThrowId { get; set; }

    public bool? HasRebounder { get; set; }
}

public sealed class ReboundEvent : BasketballEvent<ReboundAttributes>;
