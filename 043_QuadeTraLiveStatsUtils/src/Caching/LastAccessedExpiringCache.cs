/*
 * Keeps entries in a ConcurrentDictionary of LastAccessedExpiringCacheItem wrappers with sliding
 * expiry: an entry lapses once CacheDuration passes without a refreshing read. TryGetValue, the
 * indexer getter, GetOrAddValue hits and AddOrUpdateValue read with GetData(true) and so restart
 * the clock. Enumeration, value listings, RemoveItems and the ItemExpired payload read with
 * GetData(false), and ContainsKey only checks IsExpired. For example, with a 10 minute duration,
 * an entry set at minute 0 and read through TryGetValue at minute 8 stays live until after minute
 * 18. With clean-up enabled, TryGetValue, ContainsKey and the indexer setter sweep expired entries
 * once removeExpiredItemsInterval has passed since the previous sweep.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.DateProviders;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public class LastAccessedExpiringCache<TKey, TValue> : IExpiringCache<TKey, TValue>
    {
        /// <summary>
        /// Starting capacity for the ConcurrentDictionary, which grows as needed.
        /// </summary>
        private const int InitialCapacity = 2;
        /// <summary>
        /// Static in a generic class, so it is shared per set of type arguments.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<LastAccessedExpiringCache<TKey, TValue>>();

        private readonly ConcurrentDictionary<TKey, LastAccessedExpiringCacheItem<TValue>> cache;
        private readonly TimeSpan removeExpiredItemsInterval;
        private readonly bool doExpiredObjectCleanUp;
        /// <summary>
        /// Set at construction, so no automatic sweep can run until one interval has passed; each
        /// sweep resets it.
        /// </summary>
        private DateTime lastExpiredObjectCollectionTime = DateTimeProvider.UtcNow;

        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, bool doExpiredObjectCleanUp, int numberOfBuckets)
        {
            // numberOfBuckets becomes the dictionary's concurrency level and must be at least 1.
            if (numberOfBuckets < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfBuckets), numberOfBuckets, "Number Of Buckets must be at least 1");
            }
            CacheDuration = cacheItemExpiryDuration;
            cache = new ConcurrentDictionary<TKey, LastAccessedExpiringCacheItem<TValue>>(numberOfBuckets, InitialCapacity);
            this.removeExpiredItemsInterval = removeExpiredItemsInterval;
            this.doExpiredObjectCleanUp = doExpiredObjectCleanUp;
        }

        /// <summary>
        /// Clean-up is off, so lapsed entries stay stored until they are removed, overwritten or
        /// explicitly swept.
        /// </summary>
        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration)
            : this(cacheItemExpiryDuration, false, 1)
        {
        }

        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, bool doExpiredObjectCleanUp)
            : this(cacheItemExpiryDuration, doExpiredObjectCleanUp, 1)
        {
        }

        /// <summary>
        /// The sweep interval is ten times the expiry: 10 minutes gives 100 minutes.
        /// </summary>
        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, bool doExpiredObjectCleanUp, int numberOfBuckets)
            : this(cacheItemExpiryDuration, cacheItemExpiryDuration.Multiply(10), doExpiredObjectCleanUp, numberOfBuckets)
        {
        }

        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, false, 1)
        {
        }

        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, bool doExpiredObjectCleanUp)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, doExpiredObjectCleanUp, 1)
        {
        }

        public LastAccessedExpiringCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, int numberOfBuckets)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, false, numberOfBuckets)
        {
        }

        public event EventHandler<CacheItemExpiredEventArgs<TKey, TValue>> ItemExpired;

        public TimeSpan CacheDuration { get; }

        /// <summary>
        /// Counts lapsed entries that have not been swept yet.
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
                // Thrown for absent keys and for lapsed entries that are still stored.
                throw new KeyNotFoundException($"Item not found or expired for key: {key}");
            }

            // Stores a fresh item whose last access is now, after a possible sweep.
            set => SetCacheValue(key, value);
        }

        public void Clear()
        {
            // Removes everything without raising ItemExpired.
            cache.Clear();
        }

        public TValue AddOrUpdateValue(TKey key, TValue value, Func<TKey, TValue, TValue> addOrUpdate)
        {
            // The add item is built up front. On update, the delegate re-reads the current entry
            // and refreshes it through GetData(true). It then stores a new item holding
            // addOrUpdate's result, or holding value if the entry had lapsed; ConcurrentDictionary
            // may run the delegate more than once. The result is read with GetData(true), stamping
            // the stored item again. Example: a live 5, value 1 and an adder that adds one gives
            // 6; a lapsed 5 gives 1.
            return cache.AddOrUpdate(key,
                new LastAccessedExpiringCacheItem<TValue>(value),
                (TKey newValue, LastAccessedExpiringCacheItem<TValue> oldValue) => cache.TryGetValue(key, out var currentItem) && !currentItem.IsExpired(CacheDuration)
                    ? new LastAccessedExpiringCacheItem<TValue>(addOrUpdate(key, currentItem.GetData(true)))
                    : new LastAccessedExpiringCacheItem<TValue>(value)
            ).GetData(true);
        }

        public bool ContainsKey(TKey key)
        {
            // Sweeps like TryGetValue but tests IsExpired directly, so it never extends an entry's
            // life: with a 10 minute duration, an entry set at minute 0 and tested at minute 8
            // still lapses after minute 10.
            CheckForExpiredObjectCollection();
            return cache.TryGetValue(key, out var cacheItem) && !cacheItem.IsExpired(CacheDuration);
        }

        public IEnumerable<TKey> GetAllKeys()
        {
            // Deferred and not filtered by expiry.
            return cache.Select(x => x.Key);
        }

        public IEnumerable<TValue> GetAllValues()
        {
            // Reads with false so that listing values does not keep them alive; lapsed values are
            // included.
            return cache.Select(a => a.Value.GetData(false));
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> ToDictionary()
        {
            // A snapshot taken at call time with non-refreshing reads, lapsed entries included.
            return cache.ToDictionary(x => x.Key, x => x.Value.GetData(false));
        }

        public TValue GetOrAddValue(TKey key, Func<TKey, TValue> adder)
        {
            // Adapts the key-taking adder to the parameterless overload.
            return GetOrAddValue(key, () => adder(key));
        }

        public TValue GetOrAddValue(TKey key, Func<TValue> adder)
        {
            // A live hit refreshes the entry; no sweep runs on this path.
            if (cache.TryGetValue(key, out var cacheItem) && !cacheItem.IsExpired(CacheDuration))
            {
                return cacheItem.GetData(true);
            }

            // Reached on a miss or a lapsed entry; the new item replaces the stored one.
            var value = adder();
            cache[key] = new LastAccessedExpiringCacheItem<TValue>(value);
            return value;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            // May sweep all lapsed entries first when clean-up is on and the interval has passed.
            CheckForExpiredObjectCollection();
            if (cache.TryGetValue(key, out var cacheItem)
                && !cacheItem.IsExpired(CacheDuration))
            {
                // Restarts the entry's idle clock, so repeated reads keep it alive indefinitely.
                value = cacheItem.GetData(true);
                return true;
            }
            value = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            // True whenever the key was stored, even if its entry had lapsed.
            return cache.TryRemove(key, out var _);
        }

        public void RemoveItems(Func<TValue, bool> predicate)
        {
            // Reading with false lets the predicate inspect values without refreshing them; keys
            // removed concurrently are skipped by the enumeration.
            IList<TKey> keysToRemove = cache.Where(x => predicate(x.Value.GetData(false))).Select(x => x.Key).ToList();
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
            cache[key] = new LastAccessedExpiringCacheItem<TValue>(value);
        }

        private void CheckForExpiredObjectCollection()
        {
            if (!doExpiredObjectCleanUp)
            {
                return;
            }

            // A strict comparison: the sweep runs on the first check made after more than one
            // interval has passed.
            if (lastExpiredObjectCollectionTime + removeExpiredItemsInterval < DateTimeProvider.UtcNow)
            {
                RemoveAllExpiredItems();
            }
        }

        public void RemoveAllExpiredItems()
        {
            // ToList fixes the set of lapsed keys before any removal happens.
            foreach (var key in cache.Where(x => x.Value.IsExpired(CacheDuration)).Select(x => x.Key).ToList())
            {
                // Only the call that actually removes the key reports it.
                if (cache.TryRemove(key, out var item))
                {
                    try
                    {
                        // Reads with false, like the other non-refreshing reads.
                        ItemExpired?.Invoke(this, new CacheItemExpiredEventArgs<TKey, TValue>(key, item.GetData(false)));
                    }
                    catch (Exception ex)
                    {
                        // A throwing handler is logged, and the sweep carries on.
                        Logger.Warn(ex, "Exception thrown by ItemExpired handler. Key: {0}", key);
                    }
                }
            }
            // Updated by explicit calls too, which pushes back the next automatic sweep.
            lastExpiredObjectCollectionTime = DateTimeProvider.UtcNow;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Enumerates with non-refreshing reads, lapsed entries included.
            return cache.Select(x => new KeyValuePair<TKey, TValue>(x.Key, x.Value.GetData(false))).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
