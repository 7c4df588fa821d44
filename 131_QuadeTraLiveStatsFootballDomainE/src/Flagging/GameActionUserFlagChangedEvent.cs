namespace QuadeTra.LiveStats.Football.Domain.Events.Flagging
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The game action user flag changed event.
    /// </summary>
    [DataContract]
    public class GameActionUserFlagChangedEvent : GameActionEvent
    {
        /// <summary>
        /// Gets or sets a value indicating whether is flagged.
        /// </summary>
        [DataMember(Name = "isFlagged", IsRequired = true)]
        public bool IsFlagged { get; set; }

        /// <summary>
        /// Gets or sets the update time utc.
        /// </summary>
        [DataMember(Name = "timeStampUtc", IsRequired = true)]
        public DateTime UpdateTimeUtc { get; set; }
    }
}
