/*
 * Event with no data of its own; only the fixture id and UTC event time are passed on to the Event
 * base.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchRescheduledEvent : Event
    {
        public MatchRescheduledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
