/*
 * Persists per-fixture in-venue feed settings in the SQLite InVenueFeedSettings table through the
 * shared SQLiteRepository, converting rows with InVenueFeedSettingsEntry.Translate. Store writes
 * the row first and only then raises SettingsUpdated, so subscribers see settings that are already
 * saved; Get and Delete raise nothing. SQLite errors are rethrown as LocalStorageException, while
 * errors thrown by event handlers are only logged.
 */
using Microsoft.Extensions.Logging;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using System;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedSettings
{
    /// <summary>
    /// Manages storage of InVenueFeedSettings objects in a SQLite database
    /// </summary>
    public sealed class SQLiteInVenueFeedSettingsRepository : IInVenueFeedSettingsRepository
    {
        /// <summary>
        /// Used only to record exceptions thrown by SettingsUpdated subscribers.
        /// </summary>
        private readonly ILogger<SQLiteInVenueFeedSettingsRepository> _logger;
        private readonly SQLiteRepository _repository;

        /// <summary>
        /// Raised when settings are updated.
        /// </summary>
        public event EventHandler<InVenueFeedSettingsArgs> SettingsUpdated;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SQLiteInVenueFeedSettingsRepository(ILogger<SQLiteInVenueFeedSettingsRepository> logger, SQLiteRepository repository)
        {
            _logger = logger;
            _repository = repository;
        }

        /// <summary>
        /// Gets the settings for the given fixture identifier.
        /// </summary>
        public QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings Get(string fixtureId)
        {
            try
            {
                return InVenueFeedSettingsEntry.Translate(_repository.Perform(connection =>
                {
                    // An unknown fixture id makes Find return null, which Translate passes through
                    // as a null result.
                    return connection.Find<InVenueFeedSettingsEntry>(fixtureId);
                }));
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when loading in-venue feed settings for fixture {fixtureId}.", ex);
            }
        }

        /// <summary>
        /// Store the given settings.
        /// </summary>
        public void Store(QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings inVenueFeedSettings)
        {
            try
            {
                // Replaces any existing row with the same fixture id, so each fixture has at most
                // one settings row.
                _repository.Perform(connection => connection.InsertOrReplace(InVenueFeedSettingsEntry.Translate(inVenueFeedSettings)));

                // Reached only if the write did not throw, so a failed store never notifies
                // subscribers; the event args are built from the caller's model instance.
                RaiseSettingsUpdated(inVenueFeedSettings.FixtureId, inVenueFeedSettings);
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when storing in-venue feed settings for fixture {inVenueFeedSettings.FixtureId}.", ex);
            }
        }

        /// <summary>
        /// Deletes the settings for the fixture with the given identifier.
        /// </summary>
        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(connection =>
                {
                    // Looking the row up first turns a missing fixture id into a silent no-op.
                    var entry = connection.Find<InVenueFeedSettingsEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }

                    connection.Delete(entry);
                });
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when deleting in-venue feed settings for fixture {fixtureId}.", ex);
            }
        }

        private void RaiseSettingsUpdated(string fixtureId, QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings settings)
        {
            try
            {
                // Handlers run synchronously on the storing thread before Store returns.
                SettingsUpdated?.Invoke(this, new InVenueFeedSettingsArgs(fixtureId, settings));
            }
            catch (Exception ex)
            {
                // Swallowing here keeps a failing subscriber from making an already committed
                // Store throw; Store catches only SQLiteException, so a handler error would
                // otherwise reach the caller unwrapped.
                _logger.LogError(ex, $"Error occurred when raising event for updated in-venue feed settings for fixture {fixtureId}.");
            }
        }
    }
}
