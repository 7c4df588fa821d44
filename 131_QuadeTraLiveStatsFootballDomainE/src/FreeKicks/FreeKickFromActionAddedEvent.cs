namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick from action added event.
    /// </summary>
    [DataContract]
    public class FreeKickFromActionAddedEvent : FreeKickAddedEvent
    {
        /// <summary>
        /// Gets or sets the caused by action id.
        /// </summary>
        [DataMember(Name = "causedByActionId")]
        public int CausedByActionId { get; set; }
    }
}
