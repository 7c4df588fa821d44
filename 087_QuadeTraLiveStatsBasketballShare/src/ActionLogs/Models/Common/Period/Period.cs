/*
 * Identifies a period by number and overtime flag. It has value equality and an ordering that
 * places every overtime period after every regular one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Core;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period
{
    [DataContract]
    public class Period : Equatable, IComparable<Period>
    {
        [DataMember(IsRequired = true, Name = "number")]
        public int Number { get; }

        [DataMember(IsRequired = true, Name = "isOvertime")]
        public bool IsOvertime { get; }

        public Period(int number, bool isOvertime)
        {
            Number = number;
            IsOvertime = isOvertime;
        }

        internal Period(PeriodInfoDto info)
        {
            // Checks info with Guard before its fields are read.
            Guard.ArgumentNotNull(info, nameof(info));

            Number = info.Number;
            IsOvertime = info.IsOvertime;
        }

        public bool IsNumber(int number, bool isOvertime = false)
        {
            return Number == number && IsOvertime == isOvertime;
        }

        /// <summary>
        /// These two values are handed to the Equatable base as the equality components.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return IsOvertime;
            yield return Number;
        }

        /// <summary>
        /// Compares the overtime flag first, where false sorts before true, then the number.
        /// Regular 4 against overtime 1 compares false with true, giving -1, so regular 4 sorts
        /// first. A null other counts as smaller.
        /// </summary>
        public int CompareTo(Period? other)
        {
            if (other is null)
            {
                return 1;
            }

            var result = IsOvertime.CompareTo(other.IsOvertime);

            if (result == 0)
            {
                result = Number.CompareTo(other.Number);
            }

            return result;
        }

        public static bool operator >(Period left, Period right)
        {
            return left.CompareTo(right) > 0;
        }

        public static bool operator <(Period left, Period right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// Delegates to the base equality over the components above.
        /// </summary>
        public bool Equals(Period? other)
        {
            return base.Equals(other);
        }
    }
}
