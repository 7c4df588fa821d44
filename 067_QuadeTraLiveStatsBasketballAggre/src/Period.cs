/*
 * Identifies a game period by number and overtime flag, with value equality supplied by the
 * record. Ordering places every regular period before every overtime period and then orders by
 * number, so regular period 4 comes before overtime period 1. A null other compares as smaller.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public sealed record Period : IComparable<Period>
{
    public int Number { get; }
    public bool IsOvertime { get; }

    public Period(int number, bool isOvertime)
    {
        Number = number;
        IsOvertime = isOvertime;
    }

    /// <summary>
    /// The overtime flag defaults to false, so IsNumber(2) matches only regular period 2 and never
    /// overtime period 2.
    /// </summary>
    public bool IsNumber(int number, bool isOvertime = false)
    {
        return Number == number && IsOvertime == isOvertime;
    }

    public int CompareTo(Period other)
    {
        if (other == null)
        {
            return 1;
        }

        var comparison = IsOvertime.CompareTo(other.IsOvertime);

        if (comparison == 0)
        {
            comparison = Number.CompareTo(other.Number);
        }

        return comparison;
    }

    public static bool operator >(Period left, Period right)
    {
        return left.CompareTo(right) > 0;
    }

    public static bool operator <(Period left, Period right)
    {
        return left.CompareTo(right) < 0;
    }

    public override string ToString()
    {
        return IsOvertime ? $"Overtime period {Number}" : $"Period {Number}";
    }

    public static Period Regular(int number)
    {
        return new Period(number, isOvertime: false);
    }
}
