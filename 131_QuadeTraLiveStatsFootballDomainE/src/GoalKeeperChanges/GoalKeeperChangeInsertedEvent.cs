namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal keeper change inserted event.
    /// </summary>
    [DataContract]
    public class GoalKeeperChangeInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the goal keeper entering id.
        /// </summary>
        [DataMember(Name = "goalKeeperEnteringId")]
        public int GoalKeeperEnteringId { get; set; }

        /// <summary>
        /// Gets or sets the goal keeper leaving id.
        /// </summary>
        [DataMember(Name = "goalKeeperLeavingId")]
        public int GoalKeeperLeavingId { get; set; }
    }
}
