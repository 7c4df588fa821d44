/*
 * Sorts timeouts into game order: nulls first, then regular periods before overtime, then by
 * period number, then by clock time within the period.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

internal sealed class TimeoutComparer : IComparer<Timeout>
{
    public int Compare(Timeout x, Timeout y)
    {
        if (x == null
            && y == null)
        {
            return 0;
        }

        if (x == null
            || y == null)
        {
            return y == null ? 1 : -1;
        }

        if (x.Period.IsOvertime != y.Period.IsOvertime)
        {
            // Example: overtime period 1 against regular period 4 returns 1, so the overtime
            // timeout comes after.
            return x.Period.IsOvertime ? 1 : -1;
        }

        if (x.Period.Number != y.Period.Number)
        {
            return x.Period.Number.CompareTo(y.Period.Number);
        }

        // A missing Time sorts first.
        if (x.Time == null
            || y.Time == null)
        {
            return x.Time == null ? (y.Time == null ? 0 : -1) : 1;
        }

        // Negated because the clock counts down.
        return -x.Time.Value.CompareTo(y.Time.Value);
    }
}
