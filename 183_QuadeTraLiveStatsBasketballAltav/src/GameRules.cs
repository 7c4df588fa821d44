/*
 * Immutable rule set for a game, checked when it is built and compared by value over every
 * property. It works out the next period, including the switch into overtime, and how many
 * timeouts a period allows under either counting style, and when they reset.
 */
using System;
using System.Collections.Generic;

using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    class GameRules : ValueObjectBase
    {
        public int NumberOfPeriods { get; }

        public TimeSpan PeriodLength { get; }

        public TimeSpan OverTimePeriodLength { get; }

        public TimeSpan BreakPeriodLength { get; }

        public TimeSpan BreakHalfLength { get; }

        public TimeSpan ShotClockLength { get; }

        public string EfficiencyFormula { get; }

        public int NumberOfAllowedPersonalFouls { get; }

        public int NumberOfTeamFoulsBeforeBonus { get; }

        public int NumberOfAllowedTechnicalFouls { get; }

        public TimeoutCountingStyle TimeoutCountingStyle { get; }

        public int MaxTimeoutsCountPeriod1 { get; }

        public int MaxTimeoutsCountPeriod2 { get; }

        public int MaxTimeoutsCountPeriod3 { get; }

        public int MaxTimeoutsCountPeriod4 { get; }

        public int MaxTimeoutsCountHalf1 { get; }

        public int MaxTimeoutsCountHalf2 { get; }

        public int MaxTimeoutsCountOvertime { get; }

        public ReadOnlySet<ActionSubtype> AvailableTimeoutTypes { get; }

        public GameRules(
            int numberOfPeriods,
            TimeSpan periodLength,
            TimeSpan overTimePeriodLength,
            TimeSpan breakPeriodLength,
            TimeSpan breakHalfLength,
            TimeSpan shotClockLength,
            int numberOfAllowedTechnicalFouls,
            string efficiencyFormula,
            int numberOfAllowedPersonalFouls,
            int numberOfTeamFoulsBeforeBonus,
            TimeoutCountingStyle timeoutCountingStyle,
            int maxTimeoutsCountPeriod1,
            int maxTimeoutsCountPeriod2,
            int maxTimeoutsCountPeriod3,
            int maxTimeoutsCountPeriod4,
            int maxTimeoutsCountHalf1,
            int maxTimeoutsCountHalf2,
            int maxTimeoutsCountOvertime,
            IEnumerable<ActionSubtype> availableTimeoutTypes)
        {
            // Only the period count, the period and overtime lengths, and the personal and team
            // foul limits are checked. The break lengths, shot clock, technical foul limit and
            // timeout counts are stored as given.
            if (numberOfPeriods.NotIn(2, 4))
            {
                ErrorCode.InvalidNumberOfPeriods.Throw(Properties.Resources.InvalidNumberOfPeriods);
            }

            // A zero or negative length fails. For example, TimeSpan.Zero gives 0 ms and is
            // rejected.
            if (periodLength.TotalMilliseconds <= 0)
            {
                ErrorCode.InvalidPeriodLength.Throw(Properties.Resources.InvalidPeriodLength);
            }

            if (overTimePeriodLength.TotalMilliseconds <= 0)
            {
                ErrorCode.InvalidOtPeriodLength.Throw(Properties.Resources.InvalidOtPeriodLength);
            }

            if (numberOfAllowedPersonalFouls <= 0)
            {
                ErrorCode.InvalidNumberOfPersonalFouls.Throw(Properties.Resources.InvalidNumberOfPersonalFouls);
            }

            if (numberOfTeamFoulsBeforeBonus <= 0)
            {
                ErrorCode.InvalidNumberOfFoulsBeforeBonus.Throw(Properties.Resources.InvalidNumberOfFoulsBeforeBonus);
            }

            NumberOfPeriods = numberOfPeriods;
            PeriodLength = periodLength;
            OverTimePeriodLength = overTimePeriodLength;
            BreakPeriodLength = breakPeriodLength;
            BreakHalfLength = breakHalfLength;
            ShotClockLength = shotClockLength;
            NumberOfAllowedTechnicalFouls = numberOfAllowedTechnicalFouls;
            EfficiencyFormula = efficiencyFormula;
            NumberOfAllowedPersonalFouls = numberOfAllowedPersonalFouls;
            NumberOfTeamFoulsBeforeBonus = numberOfTeamFoulsBeforeBonus;
            TimeoutCountingStyle = timeoutCountingStyle;

            MaxTimeoutsCountPeriod1 = maxTimeoutsCountPeriod1;
            MaxTimeoutsCountPeriod2 = maxTimeoutsCountPeriod2;
            MaxTimeoutsCountPeriod3 = maxTimeoutsCountPeriod3;
            MaxTimeoutsCountPeriod4 = maxTimeoutsCountPeriod4;
            MaxTimeoutsCountHalf1 = maxTimeoutsCountHalf1;
            MaxTimeoutsCountHalf2 = maxTimeoutsCountHalf2;
            MaxTimeoutsCountOvertime = maxTimeoutsCountOvertime;
            // The given timeout subtypes are wrapped in a ReadOnlySet, so later changes to the
            // caller's sequence do not go through this property.
            AvailableTimeoutTypes = new ReadOnlySet<ActionSubtype>(availableTimeoutTypes);
        }

        /// <summary>
        /// Sealed so that equality always covers the same nineteen components. Two rule sets are
        /// equal only when every value here matches.
        /// </summary>
        protected sealed override IEnumerable<object> GetEqualityComponents()
        {
            yield return NumberOfPeriods;
            yield return PeriodLength;
            yield return OverTimePeriodLength;
            yield return BreakPeriodLength;
            yield return BreakHalfLength;
            yield return ShotClockLength;
            yield return NumberOfAllowedPersonalFouls;
            yield return NumberOfTeamFoulsBeforeBonus;
            yield return NumberOfAllowedTechnicalFouls;
            yield return EfficiencyFormula;
            yield return TimeoutCountingStyle;
            yield return MaxTimeoutsCountPeriod1;
            yield return MaxTimeoutsCountPeriod2;
            yield return MaxTimeoutsCountPeriod3;
            yield return MaxTimeoutsCountPeriod4;
            yield return MaxTimeoutsCountHalf1;
            yield return MaxTimeoutsCountHalf2;
            yield return MaxTimeoutsCountOvertime;
            yield return AvailableTimeoutTypes;
        }

        /// <summary>
        /// Regular periods count up until the last one, then roll into overtime number 1 with
        /// OverTimePeriodLength. For example, with 4 periods, period 3 becomes period 4 with the
        /// same length, and period 4 becomes overtime 1. Overtime periods keep counting (overtime 1
        /// becomes overtime 2) and keep the current period's length.
        /// </summary>
        public Period GetNextPeriod(Period currentPeriod)
        {
            Guard.ArgumentNotNull(currentPeriod, nameof(currentPeriod));

            var number = currentPeriod.Number + 1;
            var length = currentPeriod.Length;
            var overTime = currentPeriod.IsOvertime;

            if (!overTime && number > NumberOfPeriods)
            {
                number = 1;
                length = OverTimePeriodLength;
                overTime = true;
            }

            return new Period(number, length, overTime);
        }

        public int GetNumberOfAllowedTimeouts(Period period)
        {
            // Overtime is checked first, so the counting style never applies to overtime periods.
            if (period.IsOvertime)
            {
                return MaxTimeoutsCountOvertime;
            }

            if (TimeoutCountingStyle == TimeoutCountingStyle.Half)
            {
                // With 4 periods the split is 2, so periods 3 and 4 use the second-half limit.
                // With 2 periods the split is 1, so only period 2 does.
                if (period.Number > NumberOfPeriods / 2)
                {
                    return MaxTimeoutsCountHalf2;
                }
                return MaxTimeoutsCountHalf1;
            }

            // Per-period counting has limits for periods 1 to 4 only; any other number throws
            // NotSupportedException.
            switch (period.Number)
            {
                case 1:
                    return MaxTimeoutsCountPeriod1;
                case 2:
                    return MaxTimeoutsCountPeriod2;
                case 3:
                    return MaxTimeoutsCountPeriod3;
                case 4:
                    return MaxTimeoutsCountPeriod4;
                default:
                    throw new NotSupportedException(string.Format(Properties.Resources.SpecifiedPeriodNumberIsNotSupported, period.Number));
            }
        }

        public bool ShouldClearTimeouts(Period period)
        {
            // Every overtime period starts with fresh timeouts, whatever the counting style.
            if (period.IsOvertime)
            {
                return true;
            }

            switch (TimeoutCountingStyle)
            {
                case TimeoutCountingStyle.Half:
                    // With 4 periods the divisor is 2, so periods 1 and 3 reset. With 2 periods
                    // the divisor is 1, so both halves reset.
                    return (period.Number - 1) % (NumberOfPeriods / 2) == 0;

                // Per-period counting resets at the start of every period.
                case TimeoutCountingStyle.Period:
                    return true;

                default:
                    throw new NotSupportedException(string.Format(
                        Properties.Resources.TimeoutCountingStyleNotSupported,
                        TimeoutCountingStyle));
            }
        }
    }
}
