using System;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Utils.Caching
{
    /// <summary>
    ///     Cache that automatically evicts items after a fixed time span
    /// </summary>
    /// <typeparam name="TKey">The type of the key</typeparam>
    /// <typeparam name="TValue">The type of the value</typeparam>
    public class AutoExpireLastAccessedCache<TKey, TValue> : LastAccessedExpiringCache<TKey, TValue>, IDisposable
    {
        private readonly IntervalAction cacheEvictionIntervalAction;
        /// <summary>
        /// An instance field here, unlike AutoExpireCache's static one, so every cache gets its own
        /// logger lookup.
        /// </summary>
        private readonly ILogger logger = LoggerManager.GetLogger(typeof(AutoExpireLastAccessedCache<TKey, TValue>));


        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        public AutoExpireLastAccessedCache(TimeSpan cacheItemExpiryDuration)
            : this(cacheItemExpiryDuration, 1)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryInterval">Interval after which all items are evicted</param>
        /// <param name="numberOfBuckets">Number of internal buckets for hash table. Should be around number of possible threads accessing cache.</param>
        public AutoExpireLastAccessedCache(TimeSpan cacheItemExpiryInterval, int numberOfBuckets)
            : this(cacheItemExpiryInterval, cacheItemExpiryInterval.Multiply(10), numberOfBuckets)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        /// <param name="removeExpiredItemsInterval">Intervals after which cache checks for any expired items</param>
        public AutoExpireLastAccessedCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, 1)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        /// <param name="removeExpiredItemsInterval">Intervals after which cache checks for any expired items</param>
        /// <param name="numberOfBuckets">Number of internal buckets for hash table. Should be around number of possible threads accessing cache.</param>
        public AutoExpireLastAccessedCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, int numberOfBuckets)
            : base(cacheItemExpiryDuration, removeExpiredItemsInterval, false, numberOfBuckets)
        {
            // The lambda captures this, so the timer keeps the cache reachable until Dispose stops
            // it.
            this.cacheEvictionIntervalAction = IntervalAction.StartNew(removeExpiredItemsInterval, () =>
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                            this.RemoveAllExpiredItems();
                                                                                                        }
                                                                                                        catch (Exception ex)
                                                                                                        {
                                                                                                            this.logger.Error(ex, "Error removing expired items");
                                                                                                        }
                                                                                                    });
        }

        /// <summary>
        /// Stops the timer only; cached entries are left in place.
        /// </summary>
        public void Dispose()
        {
            this.cacheEvictionIntervalAction.Dispose();
        }
    }
}
