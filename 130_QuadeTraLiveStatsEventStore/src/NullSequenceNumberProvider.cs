/*
 * Provider without a cache: every request asks the store for its last number and adds 1. The
 * update and clear calls do nothing.
 */
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.EventStore
{
    public sealed class NullSequenceNumberProvider : ISequenceNumberProvider
    {
        public int GetNextSequenceNumber(string fixtureId, IEventStore eventStore)
        {
            return eventStore.GetLastSequenceNo(fixtureId) + 1;
        }

        public void UpdateCache(string fixtureId, int lastSequenceNo)
        {
        }

        public void ClearCache(string fixtureId)
        {
        }
    }
}
