/*
 * Contract to fetch, store and delete a report store publish status, keyed by fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    public interface IReportStorePublishStatusRepository
    {
        ReportStorePublishStatus Get(string fixtureId);
        void Store(ReportStorePublishStatus liveStreamPublishStatus);
        void Delete(string fixtureId);
    }
}
