/*
 * Persists remote store publish status rows per fixture id through the shared SQLiteRepository,
 * with RemoteStorePublishStatusEntry.Translate mapping each row to a model and back. Get, GetAll,
 * Store and Delete each rethrow SQLiteException as LocalStorageException with the original
 * attached.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming
{
    public sealed class SQLiteRemoteStorePublishStatusRepository : IRemoteStorePublishStatusRepository
    {

        private readonly SQLiteRepository _repository;
        public SQLiteRemoteStorePublishStatusRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public RemoteStorePublishStatus Get(string fixtureId)
        {
            try
            {
                // The fixture id is used directly as the primary key for Find, which yields null
                // when no row exists.
                return RemoteStorePublishStatusEntry.Translate(_repository.Perform(c => c.Find<RemoteStorePublishStatusEntry>(fixtureId)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading remote store publish status entry for fixture {fixtureId}.", e);
            }
        }

        public RemoteStorePublishStatus[] GetAll()
        {
            try
            {
                var entries = _repository.Perform(c => c.Table<RemoteStorePublishStatusEntry>().ToArray());
                // An empty array stands in for a null table result, and translations that come out
                // null are removed. The object cast forces a reference null test instead of any
                // user-defined == on the model.
                return (entries == null) ? [] : entries.Select(RemoteStorePublishStatusEntry.Translate).Where(e => (object)e != null).ToArray();
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException("Error occurred when loading remote store publish status entries.", e);
            }
        }

        public void Store(RemoteStorePublishStatus status)
        {
            try
            {
                // A second store with the same primary key replaces the earlier row instead of
                // adding another.
                _repository.Perform(c => c.InsertOrReplace(RemoteStorePublishStatusEntry.Translate(status)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing remote store publish status entry for fixture {status.FixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // Doing the lookup inside the delegate means an absent row returns before
                    // Delete, so removing an unknown fixture changes nothing.
                    var entry = c.Find<RemoteStorePublishStatusEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }
                    c.Delete(entry);
                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting remote store publish status entry for fixture {fixtureId}.", e);
            }
        }
    }
}
