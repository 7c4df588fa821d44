/*
 * Edit event for a kick-off after scoring; both members are IsRequired, so a data contract
 * deserializer rejects input that lacks either one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.KickOffs;

[DataContract]
public class KickOffAfterScoringEditedEvent : GameActionEditEvent
{
    [DataMember(Name = "scoringActionId", IsRequired = true)]
    public int ScoringActionId { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
