using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when an phase end has been edited.</summary>
    [DataContract]
    public sealed class PhaseEndEditedEvent : GameActionEvent
    {
        /// <summary>
        ///     Gets or sets the game time.
        /// </summary>
        /// <value>The game time.</value>
        [DataMember(Name = "gameTime")]
        public TimeSpan GameTime { get; set; }

        /// <summary>
        ///     Gets or sets the edit time of the original kick off.
        /// </summary>
        /// <value>The edit time.</value>
        [DataMember(Name = "editTimeUtc")]
        public DateTime EditTimeUtc { get; set; }
    }
}
