/*
 * Protest attributes and ProtestEvent: an optional coded reason plus an optional free-text
 * description.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Protests;

public sealed class ProtestAttributes : AttributesBase
{
    public ProtestReason? Reason { get; set; }
    public string? Description { get; set; }
}

public sealed class ProtestEvent : BasketballEvent<ProtestAttributes>;
