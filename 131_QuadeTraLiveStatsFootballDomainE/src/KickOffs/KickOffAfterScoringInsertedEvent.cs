/*
 * Insertion event for a kick-off after scoring, naming the scoring action and the team; both
 * members are required when deserializing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.KickOffs;

[DataContract]
public class KickOffAfterScoringInsertedEvent : GameActionInsertedEvent
{
    [DataMember(Name = "scoringActionId", IsRequired = true)]
    public int ScoringActionId { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
