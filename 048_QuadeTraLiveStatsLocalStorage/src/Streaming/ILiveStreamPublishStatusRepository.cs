/*
 * Contract for live stream publish statuses: list them all, or fetch, store and delete one by
 * fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface ILiveStreamPublishStatusRepository
    {
        LiveStreamPublishStatus[] GetAll();
        LiveStreamPublishStatus Get(string fixtureId);
        void Store(LiveStreamPublishStatus liveStreamPublishStatus);
        void Delete(string fixtureId);
    }
}
