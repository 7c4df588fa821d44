/*
 * Clock attributes and the ClockEvent type. Status is non-nullable, so an unset status reads as
 * Unknown.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Clocks;

public sealed class ClockAttributes : AttributesBase
{
    public ClockStatus Status { get; set; }
    public bool? IsFromDevice { get; set; }
}

public sealed class ClockEvent : BasketballEvent<ClockAttributes>;
