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
    public class AutoExpireCache<TKey, TValue> : ExpiringCache<TKey, TValue>, IDisposable
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(AutoExpireCache<TKey, TValue>));

        private readonly IntervalAction cacheEvictionIntervalAction;


        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        public AutoExpireCache(TimeSpan cacheItemExpiryDuration)
            : this(cacheItemExpiryDuration, 1)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryInterval">Interval after which all items are evicted</param>
        /// <param name="numberOfBuckets">Number of internal buckets for hash table. Should be around number of possible threads accessing cache.</param>
        public AutoExpireCache(TimeSpan cacheItemExpiryInterval, int numberOfBuckets)
            : this(cacheItemExpiryInterval, cacheItemExpiryInterval.Multiply(10), numberOfBuckets)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        /// <param name="removeExpiredItemsInterval">Intervals after which cache checks for any expired items</param>
        public AutoExpireCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval)
            : this(cacheItemExpiryDuration, removeExpiredItemsInterval, 1)
        {
        }

        /// <summary>
        ///     Create a new instance of AutoExpireCache
        /// </summary>
        /// <param name="cacheItemExpiryDuration">Interval after which all items are evicted</param>
        /// <param name="removeExpiredItemsInterval">Intervals after which cache checks for any expired items</param>
        /// <param name="numberOfBuckets">Number of internal buckets for hash table. Should be around number of possible threads accessing cache.</param>
        public AutoExpireCache(TimeSpan cacheItemExpiryDuration, TimeSpan removeExpiredItemsInterval, int numberOfBuckets)
            : base(cacheItemExpiryDuration, removeExpiredItemsInterval, false, numberOfBuckets)
        {
            // The timer starts from the constructor; it runs until Dispose, so an undisposed cache
            // keeps purging.
            this.cacheEvictionIntervalAction = IntervalAction.StartNew(removeExpiredItemsInterval, this.SafelyRemoveAllExpiredItems);
        }

        /// <summary>
        /// Logs and swallows purge failures so one failed sweep does not affect later sweeps.
        /// </summary>
        private void SafelyRemoveAllExpiredItems()
        {
            try
            {
                this.RemoveAllExpiredItems();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error removing expired items");
            }
        }

        public void Dispose()
        {
            this.cacheEvictionIntervalAction.Dispose();
        }
    }
}
