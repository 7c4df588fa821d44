/*
 * Event with no data of its own; its constructor forwards the fixture id and UTC event time to the
 * Event base.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchDelayCanceledEvent : Event
    {
        public MatchDelayCanceledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
