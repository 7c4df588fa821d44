/*
 * Turns an int millisecond length into whole minutes, truncating (600000 gives 10, 90000 gives 1).
 * Other inputs pass through.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public class PeriodLengthFormatter : IPropertyValueFormatter
{
    public object Format(object input)
    {
        if (input is int length)
        {
            return (int)TimeSpan.FromMilliseconds(length)
                                .TotalMinutes;
        }

        return input;
    }
}
