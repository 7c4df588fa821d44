namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The game kicked off after goal event.
    /// </summary>
    [Obsolete("Deprecated, use new KickedOffAfterScoring event instead.")]
    [DataContract]
    public class GameKickedOffAfterGoalEvent : InGameEvent
    {
        /// <summary>
        /// Gets or sets the scoring action id.
        /// </summary>
        [DataMember(Name = "scoringActionId")]
        public int ScoringActionId { get; set; }
    }
}
