/*
 * Sets up a period from a PeriodInfo that gives its number, length and overtime flag. The period
 * goes through Guard.ArgumentNotNull before being stored.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl
{
    public class PeriodSetupEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodSetupEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(period, nameof(period));

            Period = period;
        }
    }
}
