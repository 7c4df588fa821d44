/*
 * Adds to ICache the expiry duration, an explicit sweep of expired entries and an expiry event.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public interface IExpiringCache<TKey, TValue> : ICache<TKey, TValue>
    {
        TimeSpan CacheDuration { get; }
        void RemoveAllExpiredItems();
        event EventHandler<CacheItemExpiredEventArgs<TKey, TValue>> ItemExpired;
    }
}
