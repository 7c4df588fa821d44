/*
 * Stamps a moment of play with its period, the clock time within that period and the real UTC
 * time, as an immutable value equal only when all three match.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.Clocks
{
    internal class GameTime :
        ValueObjectBase
    {
        public Period Period { get; }
        public TimeSpan Time { get; }
        public DateTime ActualTimeUtc { get; }

        public GameTime(Period period, TimeSpan time, DateTime actualTimeUtc)
        {
            Period = period;
            Time = time;
            ActualTimeUtc = actualTimeUtc;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Period;
            yield return Time;
            yield return ActualTimeUtc;
        }

        /// <summary>
        /// Drops the fractional seconds of the clock time, e.g. 45:30.8 gives 2730; a negative time
        /// rounds down, so -1.5 gives -2.
        /// </summary>
        public double FloorTimeToSeconds() => Time.FloorToSeconds();
    }
}
