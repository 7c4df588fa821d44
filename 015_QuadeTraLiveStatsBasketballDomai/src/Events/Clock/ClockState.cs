using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Clock
{
    /// <summary>
    /// Remaining time at a given timestamp; while running, the current value is RemainingTime minus
    /// the time elapsed since TimeStampUtc.
    /// </summary>
    public  class ClockState
    {
        public DateTime TimeStampUtc { get; }  // moment in server time when the clock was started
        public TimeSpan RemainingTime { get; } // remaining time when it was started

        public bool IsRunning { get; }

        public ClockState(DateTime timeStampUtc, TimeSpan remainingTime, bool isRunning)
        {
            TimeStampUtc = timeStampUtc;
            RemainingTime = remainingTime;
            IsRunning = isRunning;
        }
    }
}
