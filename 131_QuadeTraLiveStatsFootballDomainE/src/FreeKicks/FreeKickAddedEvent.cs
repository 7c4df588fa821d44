namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick added event.
    /// </summary>
    [DataContract]
    public class FreeKickAddedEvent : GameActionRegistrationEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
