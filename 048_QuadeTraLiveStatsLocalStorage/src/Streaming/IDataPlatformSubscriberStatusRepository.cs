/*
 * Contract to fetch, store and delete a data platform subscriber status, each keyed by fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface IDataPlatformSubscriberStatusRepository
    {
        DataPlatformSubscriberStatus Get(string fixtureId);
        void Store(DataPlatformSubscriberStatus value);
        void Delete(string fixtureId);
    }
}
