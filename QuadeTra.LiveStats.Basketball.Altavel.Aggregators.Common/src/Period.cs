/*
 * Identifies a period by its number and overtime flag. As a record it compares by value, and its
 * ordering puts every regular period before any overtime.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// A regular period or an overtime; overtimes are numbered from 1 again and come after every
    /// regular period.
    /// </summary>
    public sealed record Period : IComparable<Period>
    {
        public int Number { get; }

        public bool IsOvertime { get; }

        public Period(int number, bool isOvertime = false)
        {
            Number = number;
            IsOvertime = isOvertime;
        }

        public bool IsNumber(int number, bool isOvertime = false)
        {
            return Number == number && IsOvertime == isOvertime;
        }

        public int CompareTo(Period other)
        {
            // A null other sorts first, so this period counts as greater.
            if (other == null)
            {
                return 1;
            }

            // False sorts before true, so overtime 1 comes after regular period 4. Number decides
            // only when both periods are of the same kind.
            var comparison = IsOvertime.CompareTo(other.IsOvertime);
            return comparison != 0 ? comparison : Number.CompareTo(other.Number);
        }

        public override string ToString()
        {
            return IsOvertime ? $"Overtime period {Number}" : $"Period {Number}";
        }
    }
}
