using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>
    ///     Event triggered when the game is delayed.
    /// </summary>
    [DataContract]
    public class GameDelayedEvent : Event
    {
        /// <summary>
        /// Nullable backing field that tells an unset actual time apart from a set one, so the
        /// getter below can fall back.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>
        ///     Gets or sets the reason the game is delayed.
        /// </summary>
        /// <value>
        ///     The reason.
        /// </value>
        [DataMember(Name = "reason")]
        public GameDelayReason Reason { get; set; }

        /// <summary>
        ///     Gets or sets the delay in game time.
        /// </summary>
        /// <value>
        ///     The delay in game time.
        /// </value>
        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }

        /// <summary>
        ///     Gets or sets the UTC time at which the event occurred in the real world (measured from when all players entered the pitch).
        /// </summary>
        /// <value>
        ///     The actual time UTC.
        /// </value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // Until a value is set this returns UtcEventTime, so consumers always get a usable
            // time. Example: with UtcEventTime at 14:00:05 and nothing set, ActualTimeUtc reads
            // 14:00:05.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }
    }
}
