/*
 * Confirms a period described by a PeriodInfo (number, length and overtime flag). The period is
 * passed to Guard.ArgumentNotNull before it is stored.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl
{
    public class PeriodConfirmedEvent : Event
    {
        public PeriodInfo Period { get; }

        public PeriodConfirmedEvent(string fixtureId, DateTime utcEventTime, PeriodInfo period)
            : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(period, nameof(period));

            Period = period;
        }
    }
}
