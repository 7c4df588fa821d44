/*
 * Implements the local game repository over the shared SQLiteRepository, converting rows with
 * LocalGameEntry.Translate. SQLite failures are rewrapped as LocalStorageException, with the
 * fixture in the message. Store raises GameUpdated after each write that did not throw, through a
 * helper that logs and swallows handler exceptions, so a failing subscriber cannot make a
 * completed write look failed. Predicate lookups load every game and filter in memory.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;

public sealed class SQLiteLocalGameRepository : ILocalGameRepository
{
    /// <summary>
    /// Raised by Store, carrying the fixture id and the game just written.
    /// </summary>
    public event EventHandler<LocalGameArgs>? GameUpdated;

    private readonly ILogger<SQLiteLocalGameRepository> _logger;
    private readonly SQLiteRepository _repository;

    public SQLiteLocalGameRepository(ILogger<SQLiteLocalGameRepository> logger, SQLiteRepository repository)
    {
        _logger = logger;
        _repository = repository;
    }

    public LocalStorage.LocalGames.LocalGame[] GetAll()
    {
        try
        {
            LocalGameEntry[]? games = _repository.Perform(c => c.Table<LocalGameEntry>().ToArray());
            // A null result from Perform gives an empty array. Otherwise every row is translated,
            // which includes parsing the statistician JSON of each game.
            return games == null ? Array.Empty<LocalStorage.LocalGames.LocalGame>() : games.Select(LocalGameEntry.Translate).Where(e => e != null).ToArray()!;
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading local games.", e);
        }
    }

    public void Store(LocalStorage.LocalGames.LocalGame localGame)
    {
        try
        {
            _repository.Perform(c => c.InsertOrReplace(LocalGameEntry.Translate(localGame)));
            // Runs only when InsertOrReplace did not throw, so subscribers are not told about a
            // write that failed.
            RaiseSettingsUpdated(localGame.FixtureId, localGame);
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when storing local game for fixture {localGame.FixtureId}.", e);
        }
    }

    public void Delete(string fixtureId)
    {
        try
        {
            _repository.Perform(c =>
            {
                LocalGameEntry? existingGame = c.Find<LocalGameEntry>(fixtureId);
                if (existingGame == null)
                {
                    return;
                }

                c.Delete(existingGame);
            });
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when deleting local game for fixture {fixtureId}.", e);
        }
    }

    public LocalStorage.LocalGames.LocalGame? Get(string fixtureId)
    {
        try
        {
            return LocalGameEntry.Translate(_repository.Perform(c => c.Find<LocalGameEntry>(fixtureId)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading local game for fixture {fixtureId}.", e);
        }
    }

    public LocalStorage.LocalGames.LocalGame? Get(Func<LocalStorage.LocalGames.LocalGame, bool> predicate)
    {
        try
        {
            // The whole table is translated before the predicate runs; the first matching game is
            // returned, or null when none matches.
            return GetAll()
                .FirstOrDefault(predicate); ;
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading local game.", e);
        }
    }

    private void RaiseSettingsUpdated(string fixtureId, LocalStorage.LocalGames.LocalGame? game)
    {
        try
        {
            // The event is invoked synchronously, so handlers run inside Store before it returns.
            // The catch below keeps their exceptions out of Store.
            GameUpdated?.Invoke(this, new LocalGameArgs(fixtureId, game));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error occurred when raising event for updated local game for fixture {FixtureId}", fixtureId);
        }
    }
}
