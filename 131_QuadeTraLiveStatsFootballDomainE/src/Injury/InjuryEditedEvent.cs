/*
 * Edit event carrying the full set of injury fields; unlike the allocation event, PlayerId here
 * may be null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class InjuryEditedEvent : GameActionEditEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "isOffPitch")]
    public bool IsOffPitch { get; set; }

    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }
}
