/*
 * Marks the start of a period given as a PeriodInfo. Unlike setup and confirmation, this
 * constructor does not null-check the period.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl
{
    public class PeriodStartedEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodStartedEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Period = period;
        }
    }
}
