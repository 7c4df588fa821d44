/*
 * Reports that the clock stopped, with the clock state at that moment and a flag telling whether
 * the clock device raised it.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

[DataContract]
public class ClockStoppedEventDto : EventDto
{
    public ClockStoppedEventDto() { }
        
    [DataMember(Name = "clockState")]
    public ClockStateDto ClockState { get; set; }

    [DataMember(Name = "isFromClockDevice")]
    public bool IsFromClockDevice { get; set; }
}
