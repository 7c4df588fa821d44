/*
 * Event with no data of its own; the constructor hands the fixture id and UTC event time to the
 * Event base unchanged.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchFinishedEvent : Event
    {
        public MatchFinishedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
