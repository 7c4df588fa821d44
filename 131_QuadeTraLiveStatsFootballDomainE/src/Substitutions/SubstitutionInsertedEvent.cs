namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The substitution inserted event.
    /// </summary>
    [DataContract]
    public class SubstitutionInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the in player id.
        /// </summary>
        [DataMember(Name = "inPlayerId")]
        public int InPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the out player id.
        /// </summary>
        [DataMember(Name = "outPlayerId")]
        public int OutPlayerId { get; set; }
    }
}
