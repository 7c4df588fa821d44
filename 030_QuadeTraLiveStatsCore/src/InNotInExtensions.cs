/*
 * Membership tests written from the value's side, as in x.In(1, 2, 3), over a params array or a
 * queryable source.
 */
using System.Linq;

namespace QuadeTra.LiveStats.Core
{
    public static class InNotInExtensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool In<T>(this T value, IQueryable<T> values)
        {
            // Queryable.Contains runs at once and hands the check to the query provider, so
            // equality follows that provider's rules.
            return values.Contains(value);
        }

        public static bool NotIn<T>(this T value, params T[] values)
        {
            return !values.Contains(value);
        }

        public static bool NotIn<T>(this T value, IQueryable<T> values)
        {
            return !values.Contains(value);
        }
    }
}
