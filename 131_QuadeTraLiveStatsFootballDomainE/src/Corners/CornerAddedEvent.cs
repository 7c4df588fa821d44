namespace QuadeTra.LiveStats.Football.Domain.Events.Corners
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The corner added event.
    /// </summary>
    [DataContract]
    public class CornerAddedEvent : GameActionRegistrationEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
