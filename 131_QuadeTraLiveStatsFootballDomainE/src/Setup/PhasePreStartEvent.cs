using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event that is triggered before a game has started.</summary> 
    [DataContract]
    public class PhasePreStartEvent : Event
    {
        /// <summary>
        /// Gets or sets the game time.
        /// </summary>
        /// <value>
        /// The game time.
        /// </value>
        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }
    }
}
