/*
 * Event carrying a PeriodInfo for a fixture, which is checked with Guard.ArgumentNotNull before it
 * is stored, as in PeriodConfirmedEvent.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl
{
    public class PeriodSetupEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodSetupEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Core.Guard.ArgumentNotNull(period, nameof(period));
            Period = period;
        }
    }
}
