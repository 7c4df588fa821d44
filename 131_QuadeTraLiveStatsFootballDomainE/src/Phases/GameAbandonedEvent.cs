using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when game is abandoned.</summary>
    [DataContract]
    public class GameAbandonedEvent : GameActionRegistrationEvent
    {
        /// <summary>Gets or sets the reason.</summary>
        /// <value>The reason.</value>
        [DataMember(Name = "reason")]
        public string Reason { get; set; }

        /// <summary>Gets or sets the type of the game abandon confirmation event.</summary>
        /// <value>The type.</value>
        [DataMember(Name = "type")]
        public GameAbandonType Type { get; set; }
    }
}
