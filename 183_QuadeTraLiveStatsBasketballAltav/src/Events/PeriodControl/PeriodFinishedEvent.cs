/*
 * Marks the end of a period given as a PeriodInfo. The period is stored without a null check, so
 * null passes through.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl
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
