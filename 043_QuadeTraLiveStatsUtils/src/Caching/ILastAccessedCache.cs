/*
 * A cache contract exposing an expiry duration and an explicit sweep of expired entries.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public interface ILastAccessedCache<TKey, TValue> : ICache<TKey, TValue>
    {
        TimeSpan CacheDuration { get; }
        void RemoveAllExpiredItems();
    }
}
