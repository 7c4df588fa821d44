/*
 * Indexes event collections on fixture id and sequence number; the store's finds and deletes
 * filter by fixture id.
 */
using LiteDB;

namespace QuadeTra.LiveStats.EventStore.LiteDB
{
    internal static class LiteCollectionExtensions
    {
        public static ILiteCollection<TEventEntry> EnsureIndices<TEventEntry>(this ILiteCollection<TEventEntry> collection)
            where TEventEntry : EventEntry
        {
            collection.EnsureIndex(r => r.FixtureId);
            collection.EnsureIndex(r => r.SequenceNo);

            // Returned so the call chains after GetCollection.
            return collection;
        }
    }
}
