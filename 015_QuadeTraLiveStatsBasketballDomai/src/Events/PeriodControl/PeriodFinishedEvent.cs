/*
 * Event carrying a PeriodInfo for a fixture; the period is stored as given, with no Guard call
 * before it.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl
{
    public class PeriodFinishedEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodFinishedEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Period = period;
        }
    }
}
