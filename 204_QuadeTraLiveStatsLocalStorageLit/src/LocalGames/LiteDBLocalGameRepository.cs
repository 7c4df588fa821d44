/*
 * Persists local games per fixture in the "localGame" collection of a LiteDB file via
 * LiteDBRepository, keyed by fixture id. Store upserts the game and then raises GameUpdated; Get,
 * Delete and GetAll read or remove entries, unwrapping each stored entry back to its game. LiteDB
 * failures are rethrown as LocalStorageException, while exceptions thrown by GameUpdated handlers
 * are only logged.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.Logging;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames
{
    public class LiteDBLocalGameRepository<T> : ILocalGameRepository<T> where T : LocalGameBase
    {
        private const string LocalGameCollectionName = "localGame";

        private static readonly ILogger Logger = LoggerManager.GetLogger<LiteDBLocalGameRepository<T>>();

        private readonly LiteDBRepository<LocalGameEntry<T>> repository;

        public LiteDBLocalGameRepository(string fileName, string password = null)
        {
            repository = new LiteDBRepository<LocalGameEntry<T>>(
                fileName,
                LocalGameCollectionName,
                password);
        }

        public event EventHandler<LocalGameArgs<T>> GameUpdated;

        /// <summary>
        /// Gets all local games
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T[] GetAll()
        {
            try
            {
                // The repository's GetAll has already materialised the entries, so this projection
                // runs after the database is closed; an empty collection yields an empty array.
                return repository.GetAll().Select(x => x.LocalGame).ToArray();
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading local games.",
                    ex);
            }
        }

        /// <summary>
        /// Stores a local game
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Store(T localGame)
        {
            try
            {
                // Upserts by fixture id: a second Store for the same fixture overwrites the first
                // game rather than adding another.
                repository.Store(LocalGameEntry<T>.Translate(localGame));

                // Raises GameUpdated, and only after the upsert succeeded; a LiteException from
                // the write skips it.
                RaiseSettingsUpdated(localGame.FixtureId, localGame);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when storing local game for fixture {localGame.FixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Deletes the local game for given fixture.
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Delete(string fixtureId)
        {
            try
            {
                // No event is raised on delete, so GameUpdated subscribers are not told when a
                // game is removed.
                repository.Delete(fixtureId);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when deleting local game for fixture {fixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Gets the local game for given fixture.
        /// </summary>
        /// <returns>Returns <see cref="T"/> if has a local game.</returns>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T Get(string fixtureId)
        {
            try
            {
                // Null when no entry has this fixture id.
                return repository.Get(fixtureId)?.LocalGame;
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading local game for fixture {fixtureId}.",
                    ex);
            }
        }

        private void RaiseSettingsUpdated(string fixtureId, T game)
        {
            // Logged and swallowed, so subscriber failures never surface from Store.
            try
            {
                GameUpdated?.Invoke(this, new LocalGameArgs<T>(fixtureId, game));
            }
            catch (Exception ex)
            {
                Logger.Error(
                    ex,
                    $"Error occured when raising event for updated local game for fixture {fixtureId}.");
            }
        }
    }
}
