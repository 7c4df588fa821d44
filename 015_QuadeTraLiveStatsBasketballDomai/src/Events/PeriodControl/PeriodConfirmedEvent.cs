/*
 * Event carrying a PeriodInfo for a fixture; unlike PeriodFinishedEvent and PeriodStartedEvent, it
 * passes the period to Guard.ArgumentNotNull before storing it.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl
{
    public class PeriodConfirmedEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodConfirmedEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Core.Guard.ArgumentNotNull(period, nameof(period));
            Period = period;
        }
    }
}
