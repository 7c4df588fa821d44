namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKicks
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal kick inserted event.
    /// </summary>
    [DataContract]
    public class GoalKickInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the taken location.
        /// </summary>
        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        /// <summary>
        /// Gets or sets the taken phase time.
        /// </summary>
        [DataMember(Name = "takenPhaseTime")]
        public TimeSpan TakenPhaseTime { get; set; }

        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }
    }
}
