/*
 * Match status change attributes and event. Status is non-nullable, so an unset status reads as
 * Unknown.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.MatchStatusChange;

public sealed class MatchStatusChangeAttributes : AttributesBase
{
    public MatchStatusType Status { get; set; }
}

public sealed class MatchStatusChangeEvent : BasketballEvent<MatchStatusChangeAttributes> { }
