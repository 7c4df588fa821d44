namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The player set in substitution event.
    /// </summary>
    [DataContract]
    public class PlayerSetInSubstitutionEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the player id.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is out of substitution.
        /// </summary>
        [DataMember(Name = "isOut")]
        public bool IsOut { get; set; }
    }
}
