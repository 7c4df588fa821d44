/*
 * One game period, identified by its number and whether it is overtime, with a length that bounds
 * valid clock readings. Ordering puts every regular period before any overtime period and sorts by
 * number within each kind. Equality ignores Length, so two periods with the same number and
 * overtime flag are equal whatever their lengths.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    using System;
    using System.Collections.Generic;

    using DataContracts.Events;

    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.Domain;

    using Extensions;

    using Properties;

    internal sealed class Period : ValueObjectBase, IComparable<Period>
    {
        public Period(int number, TimeSpan length, bool isOvertime)
        {
            this.Number = number;
            this.Length = length;
            this.IsOvertime = isOvertime;
        }

        public int Number { get; }

        public bool IsOvertime { get; }
        public bool IsFirstGamePeriod => this.Number == 1 && !this.IsOvertime;

        public TimeSpan Length { get; }

        /// <summary>
        /// These operators call CompareTo on the left operand, so it must not be null; a null right
        /// operand sorts below any period.
        /// </summary>
        public static bool operator <(Period left, Period right) => left.CompareTo(right) < 0;

        public static bool operator >(Period left, Period right) => left.CompareTo(right) > 0;

        public static bool operator <=(Period left, Period right) => left.CompareTo(right) <= 0;

        public static bool operator >=(Period left, Period right) => left.CompareTo(right) >= 0;

        public int CompareTo(Period other)
        {
            if (other is null)
            {
                return 1;
            }

            // The same kind compares by number difference, e.g. period 2 against period 4 gives
            // -2; across kinds, overtime 1 still sorts after regular period 4.
            if (this.IsOvertime == other.IsOvertime)
            {
                return this.Number - other.Number;
            }

            return this.IsOvertime ? 1 : -1;
        }

        public bool IsRegularPeriodNumber(int periodNumber) => this.Number == periodNumber && !this.IsOvertime;

        public void ValidateGameClockTime(TimeSpan gameTime)
        {
            Guard.ArgumentGreaterOrEqual(gameTime, TimeSpan.Zero, nameof(gameTime));
            // A reading equal to Length is accepted: with a ten-minute period, 10:00 passes and
            // 10:01 is rejected.
            if (gameTime > this.Length)
            {
                ErrorCode.SpecifiedGameClockTimeExceedsTheLengthOfPeriod.Throw(
                    Resources.SpecifiedGameClockTimeExceedsTheLengthOfPeriod);
            }
        }

        public GameActionTimeInfoDto GetActionTime(ClockTime clockTime)
        {
            return new(this.ToDto(), clockTime.GameTime, clockTime.ActualTimeUtc);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.Number;
            yield return this.IsOvertime;
        }
    }
}
