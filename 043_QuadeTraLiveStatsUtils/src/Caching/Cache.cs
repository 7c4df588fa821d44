/*
 * Wraps a ConcurrentDictionary and passes each cache operation straight to it, with no expiry. The
 * constructor's bucket count becomes the dictionary's concurrency level. The key and value
 * listings are lazy or live views, while ToDictionary makes a copy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Utils.Caching
{
    /// <summary>
    ///     Simple concurrent cache with no expiry policies.
    /// </summary>
    /// <typeparam name="TKey">The type of the key</typeparam>
    /// <typeparam name="TValue">The type of the value</typeparam>
    public class Cache<TKey, TValue> : ICache<TKey, TValue>
    {
        /// <summary>
        /// Starting size handed to the dictionary along with the bucket count.
        /// </summary>
        private const int InitialCapacity = 2;
        private readonly ConcurrentDictionary<TKey, TValue> cache;

        public Cache(int numberOfBuckets = 1)
        {
            // A bucket count of 0 or less is rejected here, before the dictionary is built.
            if (numberOfBuckets < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfBuckets), numberOfBuckets, "Number Of Buckets must be at least 1");
            }

            this.cache = new ConcurrentDictionary<TKey, TValue>(numberOfBuckets, InitialCapacity);
        }

        public int Count => this.cache.Count;

        public TValue this[TKey key]
        {
            // A missing key throws KeyNotFoundException; use TryGetValue to avoid that.
            get => this.cache[key];

            set => this.cache[key] = value;
        }

        public void Clear()
        {
            this.cache.Clear();
        }

        /// <summary>
        /// If the key is absent, value is stored; otherwise addOrUpdate(key, existing) gives the
        /// stored result, which is also returned.
        /// </summary>
        public TValue AddOrUpdateValue(TKey key, TValue value, Func<TKey, TValue, TValue> addOrUpdate)
        {
            return this.cache.AddOrUpdate(key, value, addOrUpdate);
        }

        public bool ContainsKey(TKey key)
        {
            return this.cache.ContainsKey(key);
        }

        public IEnumerable<TKey> GetAllKeys()
        {
            // Select is lazy, so the keys are read only when the caller enumerates.
            return this.cache.Select(x => x.Key);
        }

        public IEnumerable<TValue> GetAllValues()
        {
            return this.cache.Select(a => a.Value);
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> ToDictionary()
        {
            // Copies the pairs into a new Dictionary, so later cache changes do not show up in it.
            return this.cache.ToDictionary(x => x.Key, x => x.Value);
        }

        public TValue GetOrAddValue(TKey key, Func<TValue> adder)
        {
            return this.GetOrAddValue(key, k => adder());
        }

        public TValue GetOrAddValue(TKey key, Func<TKey, TValue> adder)
        {
            return this.cache.GetOrAdd(key, adder);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return this.cache.TryGetValue(key, out value);
        }

        public bool Remove(TKey key)
        {
            return this.cache.TryRemove(key, out TValue _);
        }

        public void RemoveItems(Func<TValue, bool> predicate)
        {
            // The matching keys are put into a list first, so removal does not happen while the
            // predicate scan is running.
            IList<TKey> itemsToRemove = this.cache.Keys.Where(k => predicate(this.cache[k])).ToList();

            if (itemsToRemove.Any())
            {
                foreach (TKey key in itemsToRemove)
                {
                    // TryRemove returns false for a key that is already gone, and that is not
                    // treated as an error.
                    this.cache.TryRemove(key, out TValue _);
                }
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return this.cache.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
