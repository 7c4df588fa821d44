using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// A moment on the game clock: the period and the time left in it (the clock counts down).
    /// </summary>
    public sealed class PeriodTime : Equatable, IEquatable<PeriodTime>, IComparable<PeriodTime>
    {
        public Period Period { get; }

        public TimeSpan Time { get; }

        public PeriodTime(int periodNumber, bool isOvertime, TimeSpan time)
        {
            Period = new Period(periodNumber, isOvertime);
            Time = time;
        }

        /// <summary>
        /// Time since tip-off: the full length of every earlier period (overtimes after all regular
        /// periods) plus what has run of this one. Example: 4 x 10 min, period 3 with 4:00 left
        /// gives 26:00.
        /// </summary>
        public TimeSpan CalculateMatchTime(GameRulesInfoDto gameRules)
        {
            if (Period.IsOvertime)
            {
                return gameRules.PeriodLength * gameRules.NumberOfPeriods
                       + gameRules.OverTimePeriodLength * (Period.Number - 1)
                       + (gameRules.OverTimePeriodLength - Time);
            }

            return gameRules.PeriodLength * (Period.Number - 1) + (gameRules.PeriodLength - Time);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Time;
            yield return Period;
        }

        public bool Equals(PeriodTime other)
        {
            return Equals(other as object);
        }

        /// <summary>
        /// Orders by period, then by clock: more time left is earlier.
        /// </summary>
        public int CompareTo(PeriodTime other)
        {
            if (other == null)
            {
                return 1;
            }

            var comparison = Period.CompareTo(other.Period);
            return comparison != 0 ? comparison : -Time.CompareTo(other.Time);
        }

        public static bool operator <(PeriodTime left, PeriodTime right) => Compare(left, right) < 0;

        public static bool operator >(PeriodTime left, PeriodTime right) => Compare(left, right) > 0;

        public static bool operator <=(PeriodTime left, PeriodTime right) => Compare(left, right) <= 0;

        public static bool operator >=(PeriodTime left, PeriodTime right) => Compare(left, right) >= 0;

        private static int Compare(PeriodTime left, PeriodTime right)
        {
            if (left is null)
            {
                return right is null ? 0 : -1;
            }

            return left.CompareTo(right);
        }
    }
}
