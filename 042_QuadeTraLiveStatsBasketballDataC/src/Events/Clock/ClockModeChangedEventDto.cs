/*
 * Records the clock switching between automatic and manual mode, together with the game time of
 * the action, for data-contract serialization.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;

[DataContract]
public class ClockModeChangedEventDto : EventDto
{
    public ClockModeChangedEventDto()
    { }
        
    [DataMember(Name = "isAutomatic")]
    public bool IsAutomatic { get; set; }

    [DataMember(Name = "actionTime")]
    public GameActionTimeInfoDto ActionTime { get; set; }
}
