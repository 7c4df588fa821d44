/*
 * Mutable state recording whether the game is interrupted, delayed or neither, together with a
 * time span. Only one kind can hold at a time.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using System;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    public class GameDelayState
    {
        private DelayType delayType = DelayType.NoDelay;
        private TimeSpan delayPeriod;

        public bool IsInterrupted => delayType == DelayType.Interruption;
        public bool IsDelayed => delayType == DelayType.Delay;

        /// <summary>
        /// Overwrites any earlier state, so a later DelayGame call turns IsInterrupted off, and the
        /// reverse also holds.
        /// </summary>
        public void InterruptGame(TimeSpan time)
        {
            delayType = DelayType.Interruption;
            delayPeriod = time;
        }

        public void DelayGame(TimeSpan time)
        {
            delayType = DelayType.Delay;
            delayPeriod = time;
        }

        /// <summary>
        /// Resets both the kind and the span.
        /// </summary>
        public void ClearDelays()
        {
            delayType = DelayType.NoDelay;
            delayPeriod = TimeSpan.Zero;
        }
    }
}
