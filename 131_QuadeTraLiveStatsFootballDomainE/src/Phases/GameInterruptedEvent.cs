using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when the game is interrupted.</summary>
    [DataContract]
    public class GameInterruptedEvent : Event
    {
        /// <summary>
        /// Null until set, so the getter can fall back to UtcEventTime when no actual time was
        /// supplied.
        /// </summary>
        private DateTime? actualTimeUtc;

        /// <summary>Gets or sets the reason the game is interrupted.</summary>
        /// <value>The reason.</value>
        [DataMember(Name = "reason")]
        public GameInterruptReason Reason { get; set; }

        /// <summary>The amount of time the game should be delayed.</summary> 
        /// <value>The delay amount.</value>
        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }

        /// <summary>Gets or sets the utc time at which the event occurred in the real world (measured from when all players entered the pitch).</summary>
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc
        {
            // UtcEventTime is used while unset. Example: an interruption logged at 15:10:00 with
            // no actual time given reports 15:10:00.
            get => this.actualTimeUtc ?? this.UtcEventTime;
            set => this.actualTimeUtc = value;
        }

        /// <summary>Gets or sets the game time when the game was interrupted.</summary>
        /// <value>The game time when the game was interrupted.</value>
        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }
    }
}
