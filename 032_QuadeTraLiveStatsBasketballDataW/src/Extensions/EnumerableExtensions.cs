/*
 * Lets callers enumerate a sequence that may be null by substituting an empty one.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T> source) =>
            source ?? Enumerable.Empty<T>();
    }
}
