/*
 * Marks a fixture as rescheduled. No new schedule is carried, only the fixture id and the event
 * time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchRescheduledEvent : Event
    {
        public MatchRescheduledEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
