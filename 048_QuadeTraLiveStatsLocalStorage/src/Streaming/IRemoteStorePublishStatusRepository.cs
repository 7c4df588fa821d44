/*
 * Contract for remote store publish statuses: list all, or fetch, store and delete one by fixture
 * id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface IRemoteStorePublishStatusRepository
    {
        RemoteStorePublishStatus[] GetAll();
        RemoteStorePublishStatus Get(string fixtureId);
        void Store(RemoteStorePublishStatus status);
        void Delete(string fixtureId);
    }
}
