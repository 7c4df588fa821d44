using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKicks
{
    /// <summary>
    /// The goal kick added event.
    /// </summary>
    [DataContract]
    public class GoalKickAddedEvent : GameActionRegistrationEvent
    {
        /// <summary>
        /// The team the goal kick was taken from
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
