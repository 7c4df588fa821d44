/*
 * Reads, stores and deletes the data platform subscriber status for each fixture through the
 * shared SQLiteRepository, translating between model and row on each call. Every call runs inside
 * Perform, so it holds the repository lock. Any SQLiteException is rethrown as a
 * LocalStorageException tagged with the fixture id.
 */
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;

public sealed class SQLiteDataPlatformSubscriberStatusRepository : LocalStorage.Streaming.IDataPlatformSubscriberStatusRepository
{
    private readonly SQLiteRepository _repository;

    public SQLiteDataPlatformSubscriberStatusRepository(SQLiteRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Find returns null when no row has this fixture id, and Translate turns that into a null
    /// result.
    /// </summary>
    public LocalStorage.Streaming.DataPlatformSubscriberStatus? Get(string fixtureId)
    {
        try
        {
            return DataPlatformSubscriberStatusEntry.Translate(
                _repository.Perform(c =>
                    c.Find<DataPlatformSubscriberStatusEntry>(fixtureId)));
        }
        catch (SQLiteException exception)
        {
            throw new LocalStorageException($"[{fixtureId}] Error occurred when getting data platform subscriber status entry.", exception);
        }
    }

    /// <summary>
    /// InsertOrReplace overwrites any existing row that has the same fixture id.
    /// </summary>
    public void Store(LocalStorage.Streaming.DataPlatformSubscriberStatus status)
    {
        try
        {
            _repository.Perform(c =>
                c.InsertOrReplace(DataPlatformSubscriberStatusEntry.Translate(status)));
        }
        catch (SQLiteException exception)
        {
            throw new LocalStorageException($"[{status.FixtureId}] Error occurred when storing data platform subscriber status entry.", exception);
        }
    }

    public void Delete(string fixtureId)
    {
        try
        {
            // Find and Delete run in one Perform call, so no other repository call can come
            // between them. A missing row is ignored.
            _repository.Perform(c =>
            {
                var result = c.Find<DataPlatformSubscriberStatusEntry>(fixtureId);
                if (result == null)
                {
                    return;
                }
                c.Delete(result);
            });
        }
        catch (SQLiteException exception)
        {
            throw new LocalStorageException($"[{fixtureId}] Error occurred when deleting data platform subscriber status entry.", exception);
        }
    }
}
