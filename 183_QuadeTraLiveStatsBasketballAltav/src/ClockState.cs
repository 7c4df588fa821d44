/*
 * Immutable game-clock snapshot holding when it was read, the remaining time and a running flag,
 * compared by value on all three.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class ClockState : ValueObjectBase
    {
        public DateTime TimeStamp { get; }

        public TimeSpan RemainingTime { get; }

        public bool IsRunning { get; }

        public ClockState(DateTime clockTimeStamp, TimeSpan clockRemainingTime, bool clockIsRunning)
        {
            TimeStamp = clockTimeStamp;
            RemainingTime = clockRemainingTime;
            IsRunning = clockIsRunning;
        }

        /// <summary>
        /// Builds a fresh stopped state with zero time at the current UTC instant, ignoring this
        /// instance's values.
        /// </summary>
        public ClockState Drop()
        {
            return new ClockState(
                DateTime.UtcNow,
                TimeSpan.Zero,
                false);
        }

        /// <summary>
        /// TimeStamp counts toward equality, so two separately dropped states can differ.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TimeStamp;
            yield return RemainingTime;
            yield return IsRunning;
        }
    }
}
