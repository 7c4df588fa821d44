/*
 * Models a match clock as an immutable pair of current time and running flag, equal when both
 * match. Stop, Start and Adjust each return a new Clock. Adjust replaces the time but keeps the
 * running state, so a running clock stays running.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.Clocks
{
    internal class Clock :
        ValueObjectBase
    {
        public TimeSpan CurrentTime { get; }
        public bool IsRunning { get; }

        public Clock(TimeSpan currentTime, bool isRunning)
        {
            CurrentTime = currentTime;
            IsRunning = isRunning;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return CurrentTime;
            yield return IsRunning;
        }

        public Clock Stop() => new Clock(CurrentTime, false);

        public Clock Start() => new Clock(CurrentTime, true);

        public Clock Adjust(TimeSpan newTime) => new Clock(newTime, IsRunning);
    }
}
