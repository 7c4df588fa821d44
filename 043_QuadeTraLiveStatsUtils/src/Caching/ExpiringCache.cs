/*
 * Keeps key/value pairs in a ConcurrentDictionary, each wrapped in an ExpiringCacheItem stamped
 * when it was stored, and treats an entry as gone once CacheDuration has passed since that stamp;
 * reads never extend it. TryGetValue, the indexer and ContainsKey hide expired entries, but those
 * entries stay stored until something removes them. With clean-up enabled, TryGetValue and the
 * indexer setter first check whether removeExpiredItemsInterval has passed since the last sweep;
 * if it has, they run RemoveAllExpiredItems, which deletes expired entries and raises ItemExpired
 * for each. Count and the enumerating members report stored entries whether expired or not.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.DateProviders;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public class ExpiringCache<TKey, TValue> : IExpiringCache<TKey, TValue>
    {
        /// <summary>
        /// Starting capacity handed to the ConcurrentDictionary, which grows as entries are added.
        /// </summary>
        private const int InitialCapacity = 2;
        /// <summary>
        /// Static in a generic class, so it is shared by every instance with the same type
        /// arguments.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(ExpiringCache<TKey, TValue>));

        private readonly ConcurrentDictionary<TKey, ExpiringCacheItem<TValue>> cache;
        private readonly TimeSpan removeExpiredItemsInterval;
        private readonly bool doExpiredObjectCleanUp;
        /// <summary>
        /// Set at construction, so with clean-up on, the first automatic sweep can only run once
        /// the interval has passed after the cache is built; RemoveAllExpiredItems resets it.
        /// </summary>
        private DateTime lastExpiredObjectCollectionTime = DateTimeProvider.UtcNow;

        public ExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, bool doExpiredObjectCleanUp, int numberOfBuckets)
        {
            // numberOfBuckets becomes the dictionary's concurrency level; values below 1 are
            // rejected here with an ArgumentOutOfRangeException.
            if (numberOfBuckets < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfBuckets), numberOfBuckets, "Number Of Buckets must be at least 1");
            }
            CacheDuration = cacheItemExpiryDuration;
            cache = new ConcurrentDictionary<TKey, ExpiringCacheItem<TValue>>(numberOfBuckets, InitialCapacity);
            this.removeExpiredItemsInterval = removeExpiredItemsInterval;
            this.doExpiredObjectCleanUp = doExpiredObjectCleanUp;
        }

        /// <summary>
        /// Clean-up is off and there is one bucket, so expired entries are only deleted by Remove,
        /// RemoveItems, Clear, RemoveAllExpiredItems or an overwrite.
        /// </summary>
        public ExpiringCache(TimeSpan cacheItemExpiryDuration)
            : this(cacheItemExpiryDuration, false, 1)
        {
        }

        public ExpiringCache(TimeSpan cacheItemExpiryDuration, bool doExpiredObjectCleanUp)
            : this(cacheItemExpiryDuration, doExpiredObjectCleanUp, 1)
        {
        }

        /// <summary>
        /// The sweep interval is ten times the expiry: a 30 second expiry gives a 300 second
        /// interval.
        /// </summary>
        public ExpiringCache(TimeSpan cacheItemExpiryDuration, bool doExpiredObjectCleanUp, int numberOfBuckets)
            : this(cacheItemExpiryDuration, cacheItemExpiryDuration.Multiply(10), doExpiredObjectCleanUp, numberOfBuckets)
        {
        }

        public ExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, false, 1)
        {
        }

        public ExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, bool doExpiredObjectCleanUp)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, doExpiredObjectCleanUp, 1)
        {
        }

        public ExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, int numberOfBuckets)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, false, numberOfBuckets)
        {
        }

        public event EventHandler<CacheItemExpiredEventArgs<TKey, TValue>> ItemExpired;

        public TimeSpan CacheDuration { get; }

        /// <summary>
        /// Includes expired entries that have not been swept yet.
        /// </summary>
        public int Count => cache.Count;

        public TValue this[TKey key]
        {
            get
            {
                if (TryGetValue(key, out var value))
                {
                    return value;
                }
                // Thrown both for absent keys and for keys whose entry has expired but is still
                // stored.
                throw new KeyNotFoundException($"Item not found or expired for key: {key}");
            }

            // Always stores a fresh item, restarting the clock, after a possible sweep.
            set => SetCacheValue(key, value);
        }

        public void Clear()
        {
            // Drops everything without raising ItemExpired.
            cache.Clear();
        }

        /// <summary>
        /// An existing key is replaced through addOrUpdate with a new item, which restarts its
        /// expiry clock; an expired old value is treated as absent.
        /// </summary>
        public TValue AddOrUpdateValue(TKey key, TValue value, Func<TKey, TValue, TValue> addOrUpdate)
        {
            // The add item is built before the call, even when the key exists. The update delegate
            // re-reads the current entry instead of using its oldValue argument, and
            // ConcurrentDictionary may run it more than once under contention, so addOrUpdate can
            // be called repeatedly. Example: a live 5, value 1 and an adder that adds one gives a
            // stored and returned 6; had the 5 expired, the result is 1. No sweep runs here.
            return cache.AddOrUpdate(key, 
                new ExpiringCacheItem<TValue>(value), 
                (TKey newValue, ExpiringCacheItem<TValue> oldValue) => cache.TryGetValue(key, out var currentItem) && !currentItem.IsExpired(CacheDuration)
                    ? new ExpiringCacheItem<TValue>(addOrUpdate(key, currentItem.Data))
                    : new ExpiringCacheItem<TValue>(value)
            ).Data;
        }

        public bool ContainsKey(TKey key)
        {
            // Answers through TryGetValue, so an expired entry counts as missing and the call may
            // trigger a sweep.
            return TryGetValue(key, out var _);
        }

        public IEnumerable<TKey> GetAllKeys()
        {
            // A deferred query over the live dictionary: it is evaluated when enumerated and is
            // not filtered by expiry.
            return cache.Select(x => x.Key);
        }

        public IEnumerable<TValue> GetAllValues()
        {
            // Also deferred and unfiltered, so expired data is listed too.
            return cache.Select(a => a.Value.Data);
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> ToDictionary()
        {
            // Copies into a new Dictionary at call time, expired entries included.
            return cache.ToDictionary(x => x.Key, x => x.Value.Data);
        }

        public TValue GetOrAddValue(TKey key, Func<TKey, TValue> adder)
        {
            // Adapts the key-taking adder to the parameterless overload.
            return GetOrAddValue(key, () => adder(key));
        }

        public TValue GetOrAddValue(TKey key, Func<TValue> adder)
        {
            // A live hit returns the stored data and leaves its creation time alone; no sweep runs
            // on this path.
            if (cache.TryGetValue(key, out var cacheItem) && !cacheItem.IsExpired(CacheDuration))
            {
                return cacheItem.Data;
            }

            // Reached on a miss or on an expired entry; the new item overwrites whatever is stored
            // under the key.
            var value = adder();
            cache[key] = new ExpiringCacheItem<TValue>(value);
            return value;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            // When clean-up is enabled and the interval has passed, this may delete all expired
            // entries before the lookup.
            CheckForExpiredObjectCollection();
            if (cache.TryGetValue(key, out var cacheItem)
                && !cacheItem.IsExpired(CacheDuration))
            {
                value = cacheItem.Data;
                return true;
            }
            value = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            // True whenever the key was stored, even if its entry had already expired.
            return cache.TryRemove(key, out var _);
        }

        public void RemoveItems(Func<TValue, bool> predicate)
        {
            // Keys removed concurrently are skipped by the enumeration.
            IList<TKey> keysToRemove = cache.Where(kv => predicate(kv.Value.Data)).Select(kv => kv.Key).ToList();
            if (keysToRemove.Any())
            {
                foreach (TKey key in keysToRemove)
                {
                    cache.TryRemove(key, out var _);
                }
            }
        }

        private void SetCacheValue(TKey key, TValue value)
        {
            CheckForExpiredObjectCollection();
            cache[key] = new ExpiringCacheItem<TValue>(value);
        }

        private void CheckForExpiredObjectCollection()
        {
            if (!doExpiredObjectCleanUp)
            {
                return;
            }

            // The comparison is strict: with a 300 second interval, a sweep runs on the first
            // check made more than 300 seconds after the previous one.
            if (lastExpiredObjectCollectionTime + removeExpiredItemsInterval < DateTimeProvider.UtcNow)
            {
                RemoveAllExpiredItems();
            }
        }

        public void RemoveAllExpiredItems()
        {
            // ToList snapshots the expired keys so that removal does not happen while the query is
            // still enumerating.
            foreach (var key in cache.Where(kv => kv.Value.IsExpired(CacheDuration)).Select(kv => kv.Key).ToList())
            {
                // Only a successful TryRemove raises the event, so a key removed elsewhere in the
                // meantime is not reported by this sweep.
                if (cache.TryRemove(key, out var item))
                {
                    try
                    {
                        ItemExpired?.Invoke(this, new CacheItemExpiredEventArgs<TKey, TValue>(key, item.Data));
                    }
                    catch (Exception ex)
                    {
                        // A failing handler is logged, and the loop goes on with the remaining
                        // keys.
                        Logger.Warn(ex, "Exception thrown by ItemExpired handler. Key: {0}", key);
                    }
                }
            }
            // Explicit calls update this too, which postpones the next automatic sweep.
            lastExpiredObjectCollectionTime = DateTimeProvider.UtcNow;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Pairs unwrap the stored data; expired entries are yielded as well.
            return cache.Select(x => new KeyValuePair<TKey, TValue>(x.Key, x.Value.Data)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
