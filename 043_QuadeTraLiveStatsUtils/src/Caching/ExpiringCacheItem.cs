/*
 * Wraps a value with the time it was created; IsExpired tests whether creation time plus the
 * duration lies before DateTimeProvider.UtcNow, so the entry's age never resets.
 */
using System;
using QuadeTra.DateProviders;

namespace QuadeTra.LiveStats.Utils.Caching
{
    internal class ExpiringCacheItem<TValue>
    {
        private DateTime timeCreated;

        public ExpiringCacheItem(TValue data)
        {
            Data = data;
            timeCreated = DateTimeProvider.UtcNow;
        }

        public bool IsExpired(TimeSpan cacheDuration)
        {
            return timeCreated.Add(cacheDuration) < DateTimeProvider.UtcNow;
        }

        public TValue Data { get; }
    }
}
