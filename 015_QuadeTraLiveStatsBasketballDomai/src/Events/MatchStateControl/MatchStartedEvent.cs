/*
 * Event with no data of its own; the second constructor fills utcEventTime with DateTime.UtcNow at
 * the moment the object is built, not a time supplied by the caller.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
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
