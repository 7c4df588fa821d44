/*
 * Tests whether a value is among an array of candidates or an IQueryable, with NotIn as the
 * negation. A null array throws from Contains.
 */
using System.Linq;

namespace QuadeTra.LiveStats.Core.Extensions
{
    public static class InNotInExtensions
    {
        public static bool In<T>(this T value, params T[] values)
            => values.Contains(value);

        public static bool In<T>(this T value, IQueryable<T> values)
            => values.Contains(value);

        public static bool NotIn<T>(this T value, params T[] values)
            => !values.Contains(value);

        public static bool NotIn<T>(this T value, IQueryable<T> values)
            => !values.Contains(value);
    }
}
