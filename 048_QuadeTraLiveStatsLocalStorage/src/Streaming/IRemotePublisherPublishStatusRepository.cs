/*
 * Contract for remote publisher publish statuses: list them all, or fetch, store and delete one by
 * fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface IRemotePublisherPublishStatusRepository
    {
        RemotePublisherPublishStatus[] GetAll();
        RemotePublisherPublishStatus Get(string fixtureId);
        void Store(RemotePublisherPublishStatus value);
        void Delete(string fixtureId);
    }
}
