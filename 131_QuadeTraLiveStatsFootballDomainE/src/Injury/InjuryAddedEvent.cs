/*
 * Registration event for an injury, carrying the team and a flag for whether the injured player is
 * off the pitch.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class InjuryAddedEvent : GameActionRegistrationEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "isOffPitch")]
    public bool IsOffPitch { get; set; }
}
