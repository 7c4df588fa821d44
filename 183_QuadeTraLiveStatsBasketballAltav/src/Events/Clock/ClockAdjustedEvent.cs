/*
 * Reports a clock change as both the resulting clock state and the TimeSpan applied, so consumers
 * need not subtract two states to learn the adjustment. Its only constructor requires an explicit
 * event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock
{
    public class ClockAdjustedEvent : Event
    {
        public ClockState ClockStateAfterAdjustment { get; }
        public TimeSpan Adjustment { get; }

        public ClockAdjustedEvent(string fixtureId, DateTime utcEventTime, ClockState clockStateAfterAdjustment, TimeSpan adjustment) : base(fixtureId, utcEventTime)
        {
            ClockStateAfterAdjustment = clockStateAfterAdjustment;
            Adjustment = adjustment;
        }
    }
}
