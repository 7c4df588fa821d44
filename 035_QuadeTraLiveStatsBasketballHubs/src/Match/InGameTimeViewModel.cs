/*
 * Marks a point in game time by period, time within the period and the actual UTC moment. Equality
 * compares only the period number, overtime flag and period time, so values logged at different
 * real times for the same game moment are equal. The == and != operators defer to Equals.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System;
    using System.Runtime.Serialization;
    using Basketball.Aggregators.Common;
    using LiveStats.Utils.Extensions;

    [DataContract]
    public sealed class InGameTimeViewModel : IEquatable<InGameTimeViewModel>
    {
        [DataMember(IsRequired = true, Name = "period")]
        public Period Period { get; set; }

        [DataMember(IsRequired = true, Name = "periodTimeInMilliseconds")]
        public int? PeriodTimeInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        internal InGameTimeViewModel Copy()
        {
            // Builds a fresh Period from its number and overtime flag rather than sharing the
            // reference, so Period must be non-null here.
            return new InGameTimeViewModel
            {
                ActualTimeUtc = ActualTimeUtc,
                Period = new Period(Period.Number, Period.IsOvertime),
                PeriodTimeInMilliseconds = PeriodTimeInMilliseconds,
            };
        }

        public bool IsPeriodNumber(int number,
                                   bool isOvertime = false)
        {
            return Period is not null && Period.IsNumber(number, isOvertime);
        }

        /// <summary>
        /// Passes null through when no period time is set; Period itself must be non-null.
        /// </summary>
        internal PeriodTime PeriodTime =>
            new(
                Period.Number,
                Period.IsOvertime,
                PeriodTimeInMilliseconds?.Milliseconds());

        public bool Equals(InGameTimeViewModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Period.Number == other.Period.Number
                    && Period.IsOvertime == other.Period.IsOvertime
                    && PeriodTimeInMilliseconds == other.PeriodTimeInMilliseconds;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The class is sealed, so this check rejects only objects of other types.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((InGameTimeViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication by 397 wrap instead of throwing in a checked
                // build. With a null period time only the scaled period hash is used; otherwise it
                // is XORed with the milliseconds. For example, hash 2 and 5000 give 794 ^ 5000 =
                // 4242.
                return PeriodTimeInMilliseconds == null
                        ? ((Period == null ? 0 : Period.GetHashCode()) * 397)
                        : ((Period == null ? 0 : Period.GetHashCode()) * 397) ^ (PeriodTimeInMilliseconds.Value);
            }
        }

        public static bool operator ==(InGameTimeViewModel left,
                                       InGameTimeViewModel right)
        {
            // A null left operand equals only a null right one; otherwise Equals decides, and it
            // returns false for a null right.
            if (left is null)
            {
                return right is null;
            }

            return left.Equals(right);
        }

        public static bool operator !=(InGameTimeViewModel left, InGameTimeViewModel right)
        {
            return !(left == right);
        }
    }
