/*
 * Reads, replaces and removes report store publish status rows per fixture through the shared
 * SQLiteRepository, converting via ReportStorePublishStatusEntry.Translate. There is no bulk read
 * here, unlike the other publish status repositories. Every SQLiteException is rethrown as a
 * LocalStorageException naming the fixture.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming
{
    public sealed class SQLiteReportStorePublishStatusRepository : IReportStorePublishStatusRepository
    {

        private readonly SQLiteRepository _repository;
        public SQLiteReportStorePublishStatusRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public ReportStorePublishStatus Get(string fixtureId)
        {
            try
            {
                // Find looks up the fixture id as primary key and gives null for a missing row,
                // which is then passed to Translate.
                return ReportStorePublishStatusEntry.Translate(_repository.Perform(c => c.Find<ReportStorePublishStatusEntry>(fixtureId)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading report store publish status entry for fixture {fixtureId}.", e);
            }
        }

        public void Store(ReportStorePublishStatus liveStreamPublishStatus)
        {
            try
            {
                // InsertOrReplace overwrites any row sharing the translated entry's primary key,
                // so Store serves for both insert and update.
                _repository.Perform(c => c.InsertOrReplace(ReportStorePublishStatusEntry.Translate(liveStreamPublishStatus)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing report store entry for fixture {liveStreamPublishStatus.FixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // When no row exists, the delegate returns before Delete, making a delete of
                    // an unknown fixture a no-op.
                    var entry = c.Find<ReportStorePublishStatusEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }
                    c.Delete(entry);
                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting report store status entry for fixture {fixtureId}.", e);
            }
        }
    }
}
