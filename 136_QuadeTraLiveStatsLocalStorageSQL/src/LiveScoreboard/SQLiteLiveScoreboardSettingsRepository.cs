/*
 * Stores live scoreboard settings per fixture through the shared SQLiteRepository, converting them
 * with LiveScoreboardSettingsEntry.Translate. Each operation runs its SQLite work inside Perform
 * and rewraps any SQLiteException as a LocalStorageException that names the fixture.
 */
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.LiveScoreboard;

public sealed class SQLiteLiveScoreboardSettingsRepository : ILiveScoreboardSettingsRepository
{
    private readonly SQLiteRepository _repository;

    public SQLiteLiveScoreboardSettingsRepository(SQLiteRepository repository)
    {
        _repository = repository;
    }

    public LocalStorage.LiveScoreboard.LiveScoreboardSettings? Get(string fixtureId)
    {
        try
        {
            // Returns null when no row has this fixture id, because Find yields null and Translate
            // passes it on.
            return LiveScoreboardSettingsEntry.Translate(_repository.Perform(c => c.Find<LiveScoreboardSettingsEntry>(fixtureId)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading live scoreboard settings for fixture {fixtureId}.", e);
        }
    }

    public void Store(LocalStorage.LiveScoreboard.LiveScoreboardSettings liveScoreboardSettings)
    {
        try
        {
            // InsertOrReplace lets Store both create and update, so a second call for the same
            // fixture overwrites the earlier row.
            _repository.Perform(c => c.InsertOrReplace(LiveScoreboardSettingsEntry.Translate(liveScoreboardSettings)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when storing live scoreboard settings for fixture {liveScoreboardSettings.FixtureId}.", e);
        }
    }

    public void Delete(string fixtureId)
    {
        try
        {
            _repository.Perform(c =>
            {
                // Looking the row up first means that deleting an unknown fixture returns without
                // calling Delete.
                LiveScoreboardSettingsEntry? settings = c.Find<LiveScoreboardSettingsEntry>(fixtureId);
                if (settings is null)
                {
                    return;
                }

                c.Delete(settings);
            });
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when deleting live scoreboard settings for fixture {fixtureId}.", e);
        }
    }
}
