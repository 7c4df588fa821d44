/*
 * Event recording a change to the game clock. It carries the clock state as it stands after the
 * change and the size of the adjustment as a TimeSpan.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Clock
{
    public class ClockAdjustedEvent : QuadeTra.LiveStats.Domain.Events.Event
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
