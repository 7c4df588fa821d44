using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// The period a game action belongs to: its number and its type.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class Period
    {
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "type")]
        public PeriodType Type { get; set; }

        public bool IsRegular() => Type == PeriodType.Regular;

        public bool IsOvertime() => Type == PeriodType.Overtime;

        /// <summary>
        /// Overtime periods from the league's shootout period on are played as a shootout; a league
        /// without a shootout period has none.
        /// </summary>
        public bool IsShootoutOvertime(int? shootoutPeriod) =>
            IsOvertime() && shootoutPeriod.HasValue && Number >= shootoutPeriod.Value;

        /// <summary>
        /// Quarters 2 and 4 close a half.
        /// </summary>
        public bool EndsHalf() => IsRegular() && (Number == 2 || Number == 4);

        /// <summary>
        /// A toss opens each half (quarters 1 and 3) and the first overtime period, then every nth
        /// overtime period when the league repeats it.
        /// </summary>
        public bool StartsWithCoinToss(int? everyNthOvertimePeriod)
        {
            if (IsRegular())
            {
                return Number == 1 || Number == 3;
            }

            return everyNthOvertimePeriod is > 0
                ? (Number - 1) % everyNthOvertimePeriod.Value == 0
                : Number == 1;
        }

        /// <summary>
        /// Periods compare by value: regular periods come before overtime periods, then by number.
        /// </summary>
        private int CompareTo(Period other) =>
            Type != other.Type ? Type.CompareTo(other.Type) : Number.CompareTo(other.Number);

        public static bool operator <(Period left, Period right) => left.CompareTo(right) < 0;

        public static bool operator >(Period left, Period right) => left.CompareTo(right) > 0;

        public static bool operator ==(Period left, Period right) =>
            ReferenceEquals(left, right) || (left is not null && right is not null && left.CompareTo(right) == 0);

        public static bool operator !=(Period left, Period right) => !(left == right);

        public override bool Equals(object obj) => obj is Period other && this == other;

        public override int GetHashCode() => System.HashCode.Combine(Number, Type);
    }
}
