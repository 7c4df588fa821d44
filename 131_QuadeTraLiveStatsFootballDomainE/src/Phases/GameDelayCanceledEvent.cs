using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when game delay has been cancelled.</summary>
    [DataContract]
    public class GameDelayCanceledEvent : Event
    {
        /// <summary>
        /// Stays null until a value is set, so an event whose payload carries no actualTimeUtc
        /// still reports a time instead of DateTime.MinValue.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        ///     Gets or sets the utc time at which the event occurred in the real world (measured from when the game started).
        /// </summary>
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Falls back to UtcEventTime while no value has been set; after any set, including
            // DateTime.MinValue, the stored value always wins.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }
    }
}
