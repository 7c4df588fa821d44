/*
 * Marks the start of a fixture. The one-argument constructor stamps DateTime.UtcNow, and the other
 * takes an explicit UTC time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchStartedEvent : Event
    {
        public MatchStartedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }

        public MatchStartedEvent(string fixtureId)
            : this(fixtureId, DateTime.UtcNow)
        {
        }
    }
}
