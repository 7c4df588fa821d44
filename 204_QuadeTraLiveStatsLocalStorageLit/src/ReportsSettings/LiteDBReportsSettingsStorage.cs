/*
 * Persists reports settings per fixture in the "reportsSettings" collection of a LiteDB file.
 * Entries are keyed by fixture id; Store upserts and then raises SettingsUpdated, Get and Delete
 * address the same key, and LiteDB errors are rethrown as LocalStorageException naming the
 * fixture. The non-generic subclass fixes the settings type for callers.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.Logging;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.ReportsSettings
{
    public class LiteDBReportsSettingsStorage<T> : IReportsSettingsRepository<T> where T : LocalStorage.ReportsSettings.ReportsSettings
    {
        private const string ReportsSettingsCollectionName = "reportsSettings";

        private static readonly ILogger Logger = LoggerManager.GetLogger<LiteDBReportsSettingsStorage<T>>();

        /// <summary>
        /// Each call on this repository opens and disposes its own database connection, so no file
        /// handle is held between operations.
        /// </summary>
        private readonly LiteDBRepository<ReportsSettingsEntry<T>> repository;

        public LiteDBReportsSettingsStorage(string fileName, string password = null)
        {
            repository = new LiteDBRepository<ReportsSettingsEntry<T>>(
                fileName,
                ReportsSettingsCollectionName,
                password);
        }

        public event EventHandler<ReportsSettingsArgs<T>> SettingsUpdated;

        /// <summary>
        /// Stores a reports settings
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Store(T reportsSettings)
        {
            try
            {
                // Replaces any earlier settings stored for the same fixture id.
                repository.Store(ReportsSettingsEntry<T>.Translate(reportsSettings));

                // Runs only after the upsert returns; handler exceptions are caught inside, so
                // they never become a LocalStorageException.
                RaiseSettingsUpdated(reportsSettings.FixtureId, reportsSettings);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when storing reports settings for fixture {reportsSettings.FixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Deletes the reports settings for given fixture.
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Delete(string fixtureId)
        {
            try
            {
                // Deleting a fixture's settings raises no SettingsUpdated event.
                repository.Delete(fixtureId);
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when deleting reports settings for fixture {fixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Gets the reports settings for given fixture.
        /// </summary>
        /// <returns>Returns <see cref="T"/> if has a reports settings.</returns>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T Get(string fixtureId)
        {
            try
            {
                // Returns null when nothing is stored for the fixture, instead of throwing.
                return repository.Get(fixtureId)?.ReportsSettings;
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading reports settings for fixture {fixtureId}.",
                    ex);
            }
        }

        private void RaiseSettingsUpdated(string fixtureId, T settings)
        {
            try
            {
                // Subscribers run synchronously inside the Store call.
                SettingsUpdated?.Invoke(this, new ReportsSettingsArgs<T>(fixtureId, settings));
            }
            catch (Exception ex)
            {
                Logger.Error(
                    ex,
                    $"Error occured when raising event for updated reports settings for fixture {fixtureId}.");
            }
        }
    }

    /// <summary>
    /// Fixes T to the base ReportsSettings type so callers need no type argument.
    /// </summary>
    public class LiteDBReportsSettingsStorage : LiteDBReportsSettingsStorage<LocalStorage.ReportsSettings.ReportsSettings>
    {
        public LiteDBReportsSettingsStorage(string fileName, string password = null) : base(fileName, password)
        {
        }
    }
}
