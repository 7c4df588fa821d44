/*
 * An immutable snapshot of the game clock: the remaining time as read at TimeStampUtc and whether
 * the clock was running then. Nothing checks that RemainingTime is non-negative.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock
{
    public class ClockState
    {
        public DateTime TimeStampUtc { get; }
        public TimeSpan RemainingTime { get; }
        public bool IsRunning { get; }

        public ClockState(DateTime timeStampUtc, TimeSpan remainingTime, bool isRunning)
        {
            TimeStampUtc = timeStampUtc;
            RemainingTime = remainingTime;
            IsRunning = isRunning;
        }
    }
}
