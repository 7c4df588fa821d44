using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when the game is to an end.</summary> 
    [DataContract]
    public class GameFinalizedEvent : Event
    {
        /// <summary>Gets or sets the UTC time at which the event occurred in the real world (measured from when the game started).</summary> 
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        /// <summary>Initializes a new instance of the <see cref="GameFinalizedEvent"/> class.</summary>
        public GameFinalizedEvent()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GameFinalizedEvent"/> class.</summary>
        /// <param name="fixtureId">The game ID.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="actualTimeUtc">The actual utc time.</param>
        public GameFinalizedEvent(string fixtureId, DateTime utcEventTime, DateTime actualTimeUtc) : base(fixtureId, utcEventTime)
        {
            // Unlike the other events, this property has no fallback, so a caller using the
            // parameterless constructor gets DateTime.MinValue until it is set.
            this.ActualTimeUtc = actualTimeUtc;
        }
    }
}
