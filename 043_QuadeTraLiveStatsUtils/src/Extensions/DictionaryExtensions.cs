using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Utils extensions for dictionaries..
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        ///     Checks for dictionary equality - both keys and values comparisons are made
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="left">The "left" dictionary</param>
        /// <param name="right">The right dictionary</param>
        public static bool DictionaryEqual<TKey, TValue>([NotNull] this IReadOnlyDictionary<TKey, TValue> left, [NotNull] IReadOnlyDictionary<TKey, TValue> right)
        {
            // Values are compared with the default comparer; keys use the right dictionary's own
            // key comparer through TryGetValue.
            return DictionaryEqual(left, right, EqualityComparer<TValue>.Default);
        }

        /// <summary>
        ///     Checks for dictionary equality - both keys and values comparisons are made
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="left">The "left" dictionary</param>
        /// <param name="right">The right dictionary</param>
        /// <param name="comparer">The comparer to use</param>
        public static bool DictionaryEqual<TKey, TValue>([NotNull] this IReadOnlyDictionary<TKey, TValue> left, [NotNull] IReadOnlyDictionary<TKey, TValue> right, [NotNull] EqualityComparer<TValue> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            // Same reference, or both null, counts as equal; only one null counts as unequal.
            if (left == right)
            {
                return true;
            }
            if (left == null || right == null)
            {
                return false;
            }
            // The count check together with every left key being found in right means the key sets
            // match when both use the same key comparer.
            if (left.Count != right.Count)
            {
                return false;
            }

            foreach (var pair in left)
            {
                TValue value;
                if (!right.TryGetValue(pair.Key, out value))
                {
                    return false;
                }
                if (!comparer.Equals(pair.Value, value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     Checks for dictionary equality - both keys and values comparisons are made
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="left">The "left" dictionary</param>
        /// <param name="right">The right dictionary</param>
        public static bool DictionaryEqual<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> left, [NotNull] IDictionary<TKey, TValue> right)
        {
            return DictionaryEqual(left, right, EqualityComparer<TValue>.Default);
        }

        /// <summary>
        ///     Checks for dictionary equality - both keys and values comparisons are made
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="left">The "left" dictionary</param>
        /// <param name="right">The right dictionary</param>
        /// <param name="comparer">The comparer to use</param>
        public static bool DictionaryEqual<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> left, [NotNull] IDictionary<TKey, TValue> right, [NotNull] EqualityComparer<TValue> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            if (left == right)
            {
                return true;
            }
            if (left == null || right == null)
            {
                return false;
            }
            if (left.Count != right.Count)
            {
                return false;
            }

            foreach (var pair in left)
            {
                TValue value;
                if (!right.TryGetValue(pair.Key, out value))
                {
                    return false;
                }
                if (!comparer.Equals(pair.Value, value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     Adds a new element with the provided key and value to the IDictionary if the key is not already present or
        ///     updates the value of the element associated with the provided key if the key is present in the dictionary
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="dict">The dictionary to extend</param>
        /// <param name="key">The key to potentially update</param>
        /// <param name="add">The function to provide the value for a new dictionary element to be added</param>
        /// <param name="update">The function to provide the value for the element if the key is already present</param>
        public static TValue AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, [NotNull] Func<TKey, TValue> add, [NotNull] Func<TKey, TValue, TValue> update)
        {
            // Both delegates run before the write, and nothing here locks, so concurrent callers
            // need their own synchronisation.
            TValue current;
            // The key is passed to update along with the current value; update's result replaces
            // the entry even when it equals the old value.
            var value = dict.TryGetValue(key, out current) ? update(key, current) : add(key);
            dict[key] = value;
            return value;
        }

        /// <summary>
        ///     Returns the value associated with the provided key, if such key is present in the dictionary, otherwise adds the
        ///     result of provided function as the new value with the provided key
        /// </summary>
        /// <typeparam name="TKey">The type of the keys</typeparam>
        /// <typeparam name="TValue">The type of the values</typeparam>
        /// <param name="dict">The dictionary to extend</param>
        /// <param name="key">The key to retrieve and potentially add a new element with value for</param>
        /// <param name="add">The function to provide the value for a new dictionary element to be added if the key not present</param>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TKey, TValue> add)
        {
            TValue current;
            // add runs only when the key is missing; a stored null or default counts as present.
            if (!dict.TryGetValue(key, out current))
            {
                var value = add(key);
                dict[key] = value;
                return value;
            }
            return current;
        }
    }
}
