/*
 * Reliability attributes and event. IsReliable is non-nullable and reads false when unset. It sits
 * alongside an optional single reason and an optional reason list.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Reliability;

public sealed class ReliabilityAttributes : AttributesBase
{
    public bool IsReliable { get; set; }
    public string? Reason { get; set; }
    public string[]? Reasons { get; set; }
}

public sealed class ReliabilityEvent : BasketballEvent<ReliabilityAttributes>;
