/*
 * Carries the edited details of a goal action; most fields are nullable, so an edit may leave them
 * unset, and with no declared constructor callers set the properties directly.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalEditedEvent : GameActionEditEvent
    {
        /// <summary>
        /// Serialized as "goalForTeamId", not the "goalForTeam" key of the added event.
        /// </summary>
        [DataMember(Name = "goalForTeamId")]
        public TeamId? GoalForTeamId { get; set; }

        [DataMember(Name = "scorerTeamId")]
        public TeamId? ScorerTeamId { get; set; }

        [DataMember(Name = "scorerPlayerId")]
        public int? ScorerPlayerId { get; set; }

        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Section and the location within it are separate fields here, matching the pair that the
        /// net-section step event sets together.
        /// </summary>
        [DataMember(Name = "goalNetSection")]
        public GoalNetSection? GoalNetSection { get; set; }

        [DataMember(Name = "locationWithinGoalNetSection")]
        public Location LocationWithinGoalNetSection { get; set; }

        [DataMember(Name = "scoringBodyPart")]
        public GoalScoringBodyPart? ScoringBodyPart { get; set; }

        [DataMember(Name = "assistedByTeamId")]
        public TeamId? AssistedByTeamId { get; set; }

        [DataMember(Name = "assistedByPlayerId")]
        public int? AssistedByPlayerId { get; set; }

        [DataMember(Name = "secondAssistPlayerId")]
        public int? SecondAssistPlayerId { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
