using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when all players have entered the pitch.</summary> 
    [DataContract]
    public class PlayersEnteredPitchEvent : PhasePreStartEvent
    {
        /// <summary>
        /// Nullable so an unset actual time falls back to the base event time rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        /// Gets or sets the utc time at which the event occurred in the real world (measured from when all players entered the pitch).
        /// </summary>
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Returns UtcEventTime until something is set; once set, the stored value is returned
            // even if it is earlier than UtcEventTime.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }
    }
}
