/*
 * Holds a value together with the time it was last read. GetData(true) moves that time to
 * DateTimeProvider.UtcNow, so the entry expires a full duration after its latest refreshing read,
 * while GetData(false) returns the data unchanged. IsExpired tests whether lastAccessed plus the
 * duration lies before now.
 */
using System;
using QuadeTra.DateProviders;

namespace QuadeTra.LiveStats.Utils.Caching
{
    internal class LastAccessedExpiringCacheItem<TValue>
    {
        private DateTime lastAccessed;
        private readonly TValue data;

        public LastAccessedExpiringCacheItem(TValue data)
        {
            this.data = data;
            lastAccessed = DateTimeProvider.UtcNow;
        }

        public bool IsExpired(TimeSpan cacheDuration)
        {
            return lastAccessed.Add(cacheDuration) < DateTimeProvider.UtcNow;
        }

        public TValue GetData(bool updateLastAcecssed)
        {
            if (updateLastAcecssed)
            {
                lastAccessed = DateTimeProvider.UtcNow;
            }
            return data;
        }
    }
}
