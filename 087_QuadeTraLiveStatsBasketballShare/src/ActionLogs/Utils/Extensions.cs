using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public static class Extensions
{
    /// <summary>
    /// Enumerates items from a sequence until the condition "predicate" is false including tail item matching condition.
    /// </summary>
    /// <remarks>
    /// Note: the sequence must be finite
    /// </remarks>
    public static IEnumerable<T> TakeWhileIncludingLast<T>(this IEnumerable<T> data, Func<T, bool> predicate)
    {
        foreach (var item in data)
        {
            yield return item;

            if (!predicate(item))
            {
                break;
            }
        }
    }
}
