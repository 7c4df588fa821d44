/*
 * Extends the read-only cache contract with a settable indexer and write operations: combined add
 * or update, get or add, removal by key or by predicate, and clearing.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Caching
{
    public interface ICache<TKey, TValue> : IReadonlyCache<TKey, TValue>
    {
        new TValue this[TKey key] { get; set; }

        TValue AddOrUpdateValue(TKey key, TValue value, Func<TKey, TValue, TValue> addOrUpdate);
        TValue GetOrAddValue(TKey key, Func<TValue> adder);
        TValue GetOrAddValue(TKey key, Func<TKey, TValue> adder);
        bool Remove(TKey key);
        void RemoveItems(Func<TValue, bool> predicate);
        void Clear();
    }
}
