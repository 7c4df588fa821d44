/*
 * Keeps live stream publish status rows behind the shared SQLiteRepository, looked up by fixture
 * id as primary key, and converts them through LiveStreamPublishStatusEntry.Translate in both
 * directions. Each method catches SQLiteException and rethrows it as a LocalStorageException,
 * passing the original along and naming the fixture where one is known.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming
{
    public sealed class SQLiteLiveStreamPublishStatusRepository : ILiveStreamPublishStatusRepository
    {

        private readonly SQLiteRepository _repository;
        public SQLiteLiveStreamPublishStatusRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public LiveStreamPublishStatus Get(string fixtureId)
        {
            try
            {
                // Find yields null when no row has this fixture id, and that null is handed to
                // Translate.
                return LiveStreamPublishStatusEntry.Translate(_repository.Perform(c => c.Find<LiveStreamPublishStatusEntry>(fixtureId)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading live stream publish status entry for fixture {fixtureId}.", e);
            }
        }

        public LiveStreamPublishStatus[] GetAll()
        {
            try
            {
                var entries = _repository.Perform(c => c.Table<LiveStreamPublishStatusEntry>().ToArray());
                // A null table result gives an empty array, and entries whose translation is null
                // are dropped. Casting to object makes the null test a reference check that no
                // overloaded == on the model can change.
                return (entries == null) ? [] : entries.Select(LiveStreamPublishStatusEntry.Translate).Where(e => (object)e != null).ToArray();
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException("Error occurred when loading live stream publish status entries.", e);
            }
        }

        public void Store(LiveStreamPublishStatus liveStreamPublishStatus)
        {
            try
            {
                // InsertOrReplace keeps one row per primary key, so storing again for the same key
                // overwrites the earlier status.
                _repository.Perform(c => c.InsertOrReplace(LiveStreamPublishStatusEntry.Translate(liveStreamPublishStatus)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing live stream publish status entry for fixture {liveStreamPublishStatus.FixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // Looking the row up first lets a missing fixture end the delegate early, so
                    // deleting an unknown fixture is a no-op.
                    var entry = c.Find<LiveStreamPublishStatusEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }
                    c.Delete(entry);
                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting live stream publish status entry for fixture {fixtureId}.", e);
            }
        }
    }
}
