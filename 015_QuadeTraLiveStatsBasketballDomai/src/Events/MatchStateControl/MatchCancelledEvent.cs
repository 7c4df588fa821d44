/*
 * Event with no data of its own; the fixture id and UTC event time go straight to the Event base
 * constructor.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchCancelledEvent : Event
    {
        public MatchCancelledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
