/*
 * Describes a clock adjustment for serialization: the clock state after the change, the TimeSpan
 * that was applied, and whether the clock device raised it. Each is sent under its camelCase
 * member name.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

[DataContract]
public sealed class ClockAdjustedEventDto : EventDto
{
    public ClockAdjustedEventDto() { }

    [DataMember(Name = "clockStateAfterAdjustment")]
    public ClockStateDto ClockStateAfterAdjustment { get; set; }

    [DataMember(Name = "adjustment")] 
    public TimeSpan Adjustment { get; set; }
        
    [DataMember(Name = "isFromClockDevice")] 
    public bool IsFromClockDevice { get; set; }
}
