/*
 * Hands out the next sequence number per fixture, with an optional per-fixture cache.
 */
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.EventStore
{
    public interface ISequenceNumberProvider
    {
        int GetNextSequenceNumber(string fixtureId, IEventStore eventStore);
        void UpdateCache(string fixtureId, int lastSequenceNo);
        void ClearCache(string fixtureId);
    }
}
