namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal added from action event.
    /// </summary>
    [DataContract]
    public class GoalAddedFromActionEvent : GoalAddedEvent
    {
        /// <summary>
        /// Gets or sets the caused by action id.
        /// </summary>
        [DataMember(Name = "causedByActionId", IsRequired = true)]
        public int CausedByActionId { get; set; }
    }
}
