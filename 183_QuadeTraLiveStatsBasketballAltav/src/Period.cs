/*
 * Describes a game period by number, length and overtime flag. It orders periods so that regular
 * periods come before overtime, checks clock times against the length, and builds the time info
 * attached to game actions.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System.Collections.Generic;
    using Commands;
    using Events;
    using Extensions;
    using Properties;
    using QuadeTra.LiveStats.Domain;
    using Core;

    internal class Period : ValueObjectBase, System.IComparable<Period>
    {
        public int Number { get; }
        public bool IsOvertime { get; }
        public bool IsFirstGamePeriod => Number == 1 && !IsOvertime;
        public System.TimeSpan Length { get; }

        public Period(int number, System.TimeSpan length, bool isOvertime)
        {
            Number = number;
            Length = length;
            IsOvertime = isOvertime;
        }

        /// <summary>
        /// Length is not an equality component, so two periods with the same number and overtime
        /// flag are equal even when their lengths differ.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Number;
            yield return IsOvertime;
        }

        public int CompareTo(Period other)
        {
            if (other == null)
            {
                return 1;
            }

            // Any regular period sorts before any overtime; within the same kind, the difference
            // of the numbers decides. For example, regular 4 against overtime 1 gives -1, and
            // overtime 2 against overtime 1 gives 1.
            return IsOvertime == other.IsOvertime ? Number - other.Number : IsOvertime ? 1 : -1;
        }

        public void ValidateGameClockTime(System.TimeSpan gameTime)
        {
            Guard.ArgumentGreaterOrEqual(gameTime, System.TimeSpan.Zero, nameof(gameTime));
            // A time exactly equal to Length is accepted, so the valid range is zero to Length
            // inclusive.
            if (gameTime > Length)
            {
                ErrorCode.SpecifiedGameClockTimeExceedsTheLengthOfPeriod.Throw(Resources.SpecifiedGameClockTimeExceedsTheLengthOfPeriod);
            }
        }

        public GameActionTimeInfo GetActionTime(ClockTime clockTime) => new GameActionTimeInfo(this.FromDomain(), clockTime);
    }
}
