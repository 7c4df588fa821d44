/*
 * Marks a fixture as cancelled. It carries only the fixture id and the caller-supplied UTC time
 * held by the Event base.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchCancelledEvent : Event
    {
        public MatchCancelledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
