/*
 * Folds a sequence into a dictionary in one pass. The first item seen for a key builds its value
 * through create, and each later item with that key is combined into the stored value through
 * update.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Shared
{
    public static class EnumerableExtensions
    {
        public static Dictionary<TKey, TResult> ToDictionary<TKey, TValue, TResult>(
            this IEnumerable<TValue> sequence,
            Func<TValue, TKey> getKey,
            Func<TValue, TResult> create,
            Func<TValue, TResult, TResult> update)
        {
            var result = new Dictionary<TKey, TResult>();

            foreach (var item in sequence)
            {
                var key = getKey(item);

                // For example, with create giving 1 and update adding 1, the keys of "ant", "ape"
                // and "bee" by first letter give a→2 and b→1. An empty sequence gives an empty
                // dictionary.
                if (!result.TryGetValue(key, out var existing))
                {
                    existing = create(item);
                }
                else
                {
                    existing = update(item, existing);
                }

                result[key] = existing;
            }

            return result;
        }
    }
}
