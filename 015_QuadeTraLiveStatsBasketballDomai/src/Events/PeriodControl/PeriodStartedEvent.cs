/*
 * Event carrying a PeriodInfo for a fixture; the period is stored without a Guard check, as in
 * PeriodFinishedEvent.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl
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
