/*
 * Identifies a game period by its number and whether it is an overtime. Periods are ordered so
 * that every regulation period comes before every overtime, and numbers decide the order within
 * each kind.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public sealed record Period
    {
        private readonly int number;
        private readonly bool isOvertime;

        [DataMember(Name = "number", IsRequired = true)]
        public int Number
        {
            get { return number; }
        }

        [DataMember(Name = "isOvertime", IsRequired = true)]
        public bool IsOvertime
        {
            get { return isOvertime; }
        }

        public Period(int number, bool isOvertime)
        {
            this.number = number;
            this.isOvertime = isOvertime;
        }

        /// <summary>
        /// Checks info with Guard.ArgumentNotNull before copying its two values.
        /// </summary>
        internal Period(PeriodInfoDto info)
        {
            Guard.ArgumentNotNull(info, "info");
            this.number = info.Number;
            this.isOvertime = info.IsOvertime;
        }

        /// <summary>
        /// A null left sorts below any non-null right, and nothing sorts below null. For example,
        /// regulation 4 &lt; overtime 1 is true because the kinds differ and right is the overtime.
        /// </summary>
        public static bool operator <(Period left, Period right)
        {
            if (left == null && right == null || right == null)
            {
                return false;
            }
            if (left == null)
            {
                return true;
            }
            return left.IsOvertime == right.IsOvertime ? left.Number < right.Number : right.IsOvertime;
        }

        /// <summary>
        /// Mirrors the &lt; operator: a non-null left is above null, and an overtime is above any
        /// regulation period.
        /// </summary>
        public static bool operator >(Period left, Period right)
        {
            if (left == null && right == null || left == null)
            {
                return false;
            }
            if (right == null)
            {
                return true;
            }
            return left.IsOvertime == right.IsOvertime ? left.Number > right.Number : left.IsOvertime;
        }

        /// <summary>
        /// With the default, IsNumber(1) matches only the first regulation period, not the first
        /// overtime.
        /// </summary>
        public bool IsNumber(int number, bool isOvertime = false)
        {
            return Number == number && IsOvertime == isOvertime;
        }
    }
}
