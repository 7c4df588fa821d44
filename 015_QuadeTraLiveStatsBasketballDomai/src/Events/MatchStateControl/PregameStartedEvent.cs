/*
 * Event with no data of its own; the fixture id and UTC event time are handed directly to the
 * Event base constructor.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class PregameStartedEvent : Event
    {
        public PregameStartedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
