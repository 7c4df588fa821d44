using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>The statisticians on official.</summary>
    [DataContract]
    public class StatisticiansUpdatedEvent : Event
    {
        /// <summary>
        /// Nullable backing field; an unset value falls back to UtcEventTime in the getter.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        /// Gets or sets the utc time at which the event occurred in the real world (measured from when all players entered the pitch).
        /// </summary>
        /// <value>
        /// The actual time UTC.
        /// </value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Returns UtcEventTime until set, so readers never see DateTime.MinValue for an event
            // built without an actual time.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }

        /// <summary>
        /// Gets or sets the statisticians.
        /// </summary>
        /// <value>
        /// The statisticians.
        /// </value>
        [DataMember(Name = "statisticians")]
        public Statistician[] Statisticians { get; set; }
    }
}
