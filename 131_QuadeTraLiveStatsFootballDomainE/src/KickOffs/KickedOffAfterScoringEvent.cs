/*
 * Registration event for the kick-off that follows a scoring action, with the same two required
 * members as the insert and edit events.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.KickOffs;

[DataContract]
public class KickedOffAfterScoringEvent : GameActionRegistrationEvent
{
    [DataMember(Name = "scoringActionId", IsRequired = true)]
    public int ScoringActionId { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
