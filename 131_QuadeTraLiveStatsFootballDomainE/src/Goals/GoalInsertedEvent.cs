namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal inserted event.
    /// </summary>
    [DataContract]
    public class GoalInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// Gets or sets the goal for team id.
        /// </summary>
        [DataMember(Name = "goalForTeamId")]
        public TeamId? GoalForTeamId { get; set; }

        /// <summary>
        /// Gets or sets the scorer team id.
        /// </summary>
        [DataMember(Name = "scorerTeamId")]
        public TeamId? ScorerTeamId { get; set; }

        /// <summary>
        /// Gets or sets the scorer player id.
        /// </summary>
        [DataMember(Name = "scorerPlayerId")]
        public int? ScorerPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Gets or sets the net section.
        /// </summary>
        [DataMember(Name = "goalNetSection")]
        public GoalNetSection? GoalNetSection { get; set; }

        /// <summary>
        /// Gets or sets the location within goal net section.
        /// </summary>
        [DataMember(Name = "locationWithinGoalNetSection")]
        public Location LocationWithinGoalNetSection { get; set; }

        /// <summary>
        /// Gets or sets the scoring body part.
        /// </summary>
        [DataMember(Name = "scoringBodyPart")]
        public GoalScoringBodyPart? ScoringBodyPart { get; set; }

        /// <summary>
        /// Gets or sets the assisted by team id.
        /// </summary>
        [DataMember(Name = "assistedByTeamId")]
        public TeamId? AssistedByTeamId { get; set; }

        /// <summary>
        /// Gets or sets the assisted by player id.
        /// </summary>
        [DataMember(Name = "assistedByPlayerId")]
        public int? AssistedByPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the second assist player id.
        /// </summary>
        [DataMember(Name = "secondAssistPlayerId")]
        public int? SecondAssistPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
