/*
 * Event with no data of its own; it passes only the fixture id and UTC event time to the Event
 * base.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchCompletedEvent : Event
    {
        public MatchCompletedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
