/*
 * Compares nullable doubles within a tolerance: two nulls are equal, exactly one null is unequal,
 * and otherwise the absolute difference must be strictly below epsilon.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public static class DecimalPointHelpers
{
    public static bool AreEqual(double? a, double? b, double epsilon = 0.0001)
    {
        if (!a.HasValue && !b.HasValue)
        {
            return true;
        }

        if (!a.HasValue || !b.HasValue)
        {
            return false;
        }

        return Math.Abs(a.Value - b.Value) < epsilon;
    }
}
