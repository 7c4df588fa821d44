/*
 * Event with no data of its own; its constructor gives the fixture id and UTC event time to the
 * Event base unchanged.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchResultProtestedEvent : Event
    {
        public MatchResultProtestedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
