/*
 * Treats a null collection and a collection with no items the same way, so callers need only one
 * check.
 */
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this IReadOnlyCollection<T>? collection)
        {
            return collection == null || collection.Count == 0;
        }
       
    }
}
