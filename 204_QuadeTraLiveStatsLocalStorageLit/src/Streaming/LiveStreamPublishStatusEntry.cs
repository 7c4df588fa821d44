/*
 * Wraps a live stream publish status in a document whose BsonId-marked Id is the status's fixture
 * id, so an upsert replaces that fixture's earlier status; Translate maps null to null.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.Streaming
{
    public class LiveStreamPublishStatusEntry<T> where T : LiveStreamPublishStatus
    {
        [BsonId]
        public string Id { get; set; }

        public T Status { get; set; }

        public static LiveStreamPublishStatusEntry<T> Translate(T model)
            => model == null
               ? null
               : new LiveStreamPublishStatusEntry<T>
               {
                   Id = model.FixtureId,
                   Status = model,
               };
    }
}
