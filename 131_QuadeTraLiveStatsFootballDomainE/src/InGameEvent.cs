/*
 * Base of events pinned to the match clock. Each holds both the wall-clock UTC time and the phase
 * with the time within it.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// An event that happens at a point of the match clock.
    /// </summary>
    [DataContract]
    public abstract class InGameEvent : Event
    {
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }

        protected InGameEvent()
        {
        }

        /// <summary>
        /// actualTimeUtc is stored here, kept apart from utcEventTime, which goes to the base
        /// Event.
        /// </summary>
        protected InGameEvent(string fixtureId, DateTime utcEventTime, DateTime actualTimeUtc, GameTime gameTime)
            : base(fixtureId, utcEventTime)
        {
            ActualTimeUtc = actualTimeUtc;
            GameTime = gameTime;
        }
    }
}
