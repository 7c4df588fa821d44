/*
 * Immutable point in a game, made of a period, a clock value and a wall-clock UTC time. Ordering
 * uses the period and then the clock value in reverse, so a larger remaining clock ranks earlier.
 * Equality also compares ActualTimeUtc, so two times can compare as 0 without being equal.
 */
using System;
using System.Collections.Generic;

using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    class GameTime : ValueObjectBase, IComparable<GameTime>
    {
        public Period Period { get; }

        public TimeSpan InGameTime { get; }

        public DateTime ActualTimeUtc { get; }

        public GameTime(Period period, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            Guard.ArgumentNotNull(period, nameof(period));

            Period = period;
            InGameTime = gameTime;
            ActualTimeUtc = actualTimeUtc;
        }

        /// <summary>
        /// Keeps ActualTimeUtc unchanged; only the clock value is validated against the period and
        /// replaced.
        /// </summary>
        public GameTime SetGameClockTime(TimeSpan newGameTime)
        {
            Period.ValidateGameClockTime(newGameTime);

            return new GameTime(Period, newGameTime, ActualTimeUtc);
        }

        /// <summary>
        /// Moves the clock and the wall-clock time by the same offset. For example, 00:30 with
        /// -00:45 gives -00:15 and throws, while 00:30 with -00:10 gives 00:20.
        /// </summary>
        public GameTime AdjustGameClockTimeBy(TimeSpan adjustment)
        {
            var adjustedGameTime = InGameTime + adjustment;
            if (adjustedGameTime.TotalMilliseconds < 0)
            {
                throw new InvalidOperationException(Properties.Resources.TimeAdjustmentIsNotValid);
            }

            return new GameTime(Period, adjustedGameTime, ActualTimeUtc + adjustment);
        }

        public int CompareTo(GameTime other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other == null)
            {
                return 1;
            }

            var result = Period.CompareTo(other.Period);
            if (result == 0)
            {
                // Reversed so that, within a period, 05:00 sorts before 04:00.
                result = -1 * InGameTime.CompareTo(other.InGameTime);
            }

            return result;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Period;
            yield return InGameTime;
            yield return ActualTimeUtc;
        }
    }
}
