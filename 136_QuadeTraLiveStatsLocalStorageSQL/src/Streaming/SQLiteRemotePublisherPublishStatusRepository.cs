/*
 * Stores remote publisher publish status in SQLite through the shared SQLiteRepository, and
 * RemotePublisherPublishStatusEntry.Translate converts rows to models and back. Reads find rows by
 * fixture id, and writes insert or replace. A SQLiteException from any call is rethrown as a
 * LocalStorageException that carries the original.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming
{
    public sealed class SQLiteRemotePublisherPublishStatusRepository : IRemotePublisherPublishStatusRepository
    {
        private readonly SQLiteRepository _repository;
        public SQLiteRemotePublisherPublishStatusRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public RemotePublisherPublishStatus[] GetAll()
        {
            try
            {
                var entries = _repository.Perform(c => c.Table<RemotePublisherPublishStatusEntry>().ToArray());
                // The full table is loaded and translated. A null result becomes an empty array,
                // and null translations are filtered out. The object cast keeps the null check a
                // plain reference comparison even if the model type overloads ==.
                return (entries == null) ? [] : entries.Select(RemotePublisherPublishStatusEntry.Translate).Where(e => (object)e != null).ToArray();
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException("Error occurred when loading remote publisher publish status entries.", e);
            }
        }

        public RemotePublisherPublishStatus Get(string fixtureId)
        {
            try
            {
                // If no row has this fixture id, Find yields null and that null goes to Translate.
                return RemotePublisherPublishStatusEntry.Translate(_repository.Perform(c => c.Find<RemotePublisherPublishStatusEntry>(fixtureId)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading remote publisher publish status entry for fixture {fixtureId}.", e);
            }
        }

        public void Store(RemotePublisherPublishStatus status)
        {
            try
            {
                // InsertOrReplace makes Store both create and update, because a row with the same
                // primary key is overwritten.
                _repository.Perform(c => c.InsertOrReplace(RemotePublisherPublishStatusEntry.Translate(status)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing remote publisher publish status entry for fixture {status.FixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // Lookup and delete run in one Perform call. A missing row ends the delegate
                    // early, so there is nothing to delete.
                    var entry = c.Find<RemotePublisherPublishStatusEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }
                    c.Delete(entry);
                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting remote publisher publish status entry for fixture {fixtureId}.", e);
            }
        }
    }
}
