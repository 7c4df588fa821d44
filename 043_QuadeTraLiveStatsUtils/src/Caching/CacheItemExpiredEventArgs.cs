using System;

namespace QuadeTra.LiveStats.Utils.Caching
{
    /// <summary>
    ///     Provides data for cache item removed events
    /// </summary>
    /// <typeparam name="TKey">The type of the key</typeparam>
    /// <typeparam name="TValue">The type of the value</typeparam>
    public class CacheItemExpiredEventArgs<TKey, TValue> : EventArgs
    {
        /// <summary>
        ///     The key of the item expired from the cache
        /// </summary>
        public TKey Key { get; }

        /// <summary>
        ///     The value of the item expired from the cache
        /// </summary>
        public TValue Value { get; }

        /// <summary>
        ///     Create new instance of CacheItemExpiredEventArgs.
        /// </summary>
        /// <param name="key">The key of the item expired from the cache.</param>
        /// <param name="value">The value of the item expired from the cache.</param>
        public CacheItemExpiredEventArgs(TKey key, TValue value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
