/*
 * Registration event for a penalty that records only a team id beyond its base fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyAddedEvent : GameActionRegistrationEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
}
