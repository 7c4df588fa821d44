/*
 * Persists in-venue feed settings per fixture in the "inVenueFeedSettings" collection of a LiteDB
 * file, through a LiteDBRepository that opens the file for each call. Store turns the settings
 * into an entry whose id is the fixture id, upserts it, and only then raises SettingsUpdated. Get
 * and Delete address entries by that same fixture id. LiteDB errors from all three are rethrown as
 * LocalStorageException naming the fixture, and the non-generic subclass fixes the type argument
 * to the base settings type.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.Logging;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.InVenueFeedSettings
{
    public class LiteDBInVenueFeedSettingsStorage : LiteDBInVenueFeedSettingsStorage<LocalStorage.InVenueFeedSettings.InVenueFeedSettings>
    {
        public LiteDBInVenueFeedSettingsStorage(string fileName, string password = null) : base(fileName, password)
        {
        }
    }

    public class LiteDBInVenueFeedSettingsStorage<T> : IInVenueFeedSettingsRepository<T> where T : LocalStorage.InVenueFeedSettings.InVenueFeedSettings
    {
        private const string InVenueFeedSettingsCollectionName = "inVenueFeedSettings";

        private static readonly ILogger Logger = LoggerManager.GetLogger<LiteDBInVenueFeedSettingsStorage<T>>();

        /// <summary>
        /// Holds no open connection: each call on it opens and disposes the database, so this
        /// storage keeps no file handle between calls.
        /// </summary>
        private readonly LiteDBRepository<InVenueFeedSettingsEntry<T>> repository;

        public LiteDBInVenueFeedSettingsStorage(string fileName, string password = null)
        {
            repository = new LiteDBRepository<InVenueFeedSettingsEntry<T>>(
                fileName,
                InVenueFeedSettingsCollectionName,
                password);
        }

        public event EventHandler<InVenueFeedSettingsArgs<T>> SettingsUpdated;

        /// <summary>
        /// Stores an in-venue feed settings.
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Store(T inVenueFeedSettings)
        {
            try
            {
                // The upsert replaces any entry already stored for the same fixture id, so storing
                // twice for one fixture leaves a single entry holding the latest settings.
                repository.Store(InVenueFeedSettingsEntry<T>.Translate(inVenueFeedSettings));

                // Raised only after the write succeeds, so subscribers never hear of settings that
                // failed to save; a LiteException from the write skips it.
                RaiseSettingsUpdated(inVenueFeedSettings.FixtureId, inVenueFeedSettings);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when storing in-venue feed settings for fixture {inVenueFeedSettings.FixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Deletes the in-venue feed settings for given fixture.
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Delete(string fixtureId)
        {
            try
            {
                repository.Delete(fixtureId);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when deleting in-venue feed settings for fixture {fixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Gets the in-venue feed settings for given fixture.
        /// </summary>
        /// <returns>Returns an in-venue feed settings if has one. Returns null if did not have one.</returns>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T Get(string fixtureId)
        {
            try
            {
                // A missing entry comes back as null, and the null-conditional turns that into a
                // null result rather than an exception.
                return repository.Get(fixtureId)?.InVenueFeedSettings;
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading in-venue feed settings for fixture {fixtureId}.",
                    ex);
            }
        }

        private void RaiseSettingsUpdated(string fixtureId, T settings)
        {
            // Handler exceptions are logged and swallowed here, so a failing subscriber cannot
            // make an already completed Store throw.
            try
            {
                SettingsUpdated?.Invoke(this, new InVenueFeedSettingsArgs<T>(fixtureId, settings));
            }
            catch (Exception ex)
            {
                Logger.Error(
                    ex,
                    $"Error occured when raising event for updated in-venue feed settings for fixture {fixtureId}.");
            }
        }
    }
}
