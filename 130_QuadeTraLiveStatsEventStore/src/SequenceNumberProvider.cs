/*
 * Remembers the last sequence number per fixture in a ConcurrentDictionary and returns that number
 * plus 1. On a miss it asks the store, but does not save the result. Only UpdateCache writes an
 * entry, so callers must report each number they use.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.EventStore
{
    public sealed class SequenceNumberProvider : ISequenceNumberProvider
    {
        public int GetNextSequenceNumber(string fixtureId, IEventStore eventStore)
        {
            if (!_cache.TryGetValue(fixtureId, out var sequenceNumber))
            {
                sequenceNumber = eventStore.GetLastSequenceNo(fixtureId);
            }
            // For example, a cached value of 7 returns 8. The cache keeps 7 until UpdateCache is
            // called.
            return sequenceNumber + 1;
        }

        public void UpdateCache(string fixtureId, int lastSequenceNo)
        {
            _cache[fixtureId] = lastSequenceNo;
        }

        public void ClearCache(string fixtureId)
        {
            _cache.TryRemove(fixtureId, out _);
        }

        private readonly ConcurrentDictionary<string, int> _cache = new ();
    }
}
