/*
 * Read-only cache contract: enumerable key/value pairs plus count, indexed lookup, key test, key
 * and value listings, a dictionary view and TryGetValue.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public interface IReadonlyCache<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        int Count { get; }
        TValue this[TKey key] { get; }
        bool ContainsKey(TKey key);
        IEnumerable<TKey> GetAllKeys();
        IEnumerable<TValue> GetAllValues();
        IEnumerable<KeyValuePair<TKey, TValue>> ToDictionary();
        bool TryGetValue(TKey key, out TValue value);
    }
}
