/*
 * Signals that a delay of the fixture is cancelled. It holds just the fixture id and the event
 * time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchDelayCanceledEvent : Event
    {
        public MatchDelayCanceledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
