using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when all game setup has been confirmed.</summary> 
    [DataContract]
    public class PreparedForKickOffEvent : PhasePreStartEvent
    {
        /// <summary>Gets or sets a value indicating whether this instance is prepared.</summary>
        /// <value>True if the game is prepared for kickoff.</value>
        [DataMember(Name = "isPrepared")]
        public bool IsPrepared { get; set; }

        /// <summary>
        /// Nullable backing field; null means no actual time was given, and the getter then uses
        /// UtcEventTime.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        /// Gets or sets the utc time at which the event occurred in the real world (measured from when all players entered the pitch).
        /// </summary>
        /// <value>The actual time UTC</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Falls back to UtcEventTime when unset, so a payload without actualTimeUtc still
            // yields the event's own time.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }
    }
}
