using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when game interruption has been cancelled.</summary>
    [DataContract]
    public class GameInterruptionCanceledEvent : Event
    {
        /// <summary>
        /// Null until set, so the getter can use UtcEventTime when the payload carries no update
        /// time.
        /// </summary>
        private DateTime? updateTimeUtc;

        /// <summary>Gets or sets the UTC time at which the event occurred in the real world (measured from when the game started).</summary> 
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc
        {
            // Falls back to UtcEventTime while unset, and the stored value always wins once set.
            // The serialized name is updateTimeUtc, not actualTimeUtc as in the other events.
            get => this.updateTimeUtc ?? this.UtcEventTime;
            set => this.updateTimeUtc = value;
        }
    }
}
