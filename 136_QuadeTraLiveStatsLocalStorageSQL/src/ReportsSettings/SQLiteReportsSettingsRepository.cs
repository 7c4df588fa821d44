/*
 * Stores report settings per fixture through the shared SQLiteRepository, converting them with
 * ReportsSettingsEntry.Translate, and rewraps SQLiteException as LocalStorageException naming the
 * fixture. Store notifies SettingsUpdated subscribers after a write that did not throw. It does so
 * through a helper that logs and swallows handler exceptions, so settings that were stored are not
 * reported as a failure.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using Microsoft.Extensions.Logging;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings;

public sealed class SQLiteReportsSettingsRepository : IReportsSettingsRepository
{
    /// <summary>
    /// Raised only by Store, carrying the fixture id and the settings just written.
    /// </summary>
    public event EventHandler<ReportsSettingsArgs>? SettingsUpdated;

    private readonly ILogger<SQLiteReportsSettingsRepository> _logger;
    private readonly SQLiteRepository _repository;

    public SQLiteReportsSettingsRepository(ILogger<SQLiteReportsSettingsRepository> logger, SQLiteRepository repository)
    {
        _logger = logger;
        _repository = repository;
    }

    public void Store(LocalStorage.ReportsSettings.ReportsSettings reportsSettings)
    {
        try
        {
            // InsertOrReplace lets Store both create and update. The event follows the write, so
            // it is skipped when the write throws.
            _repository.Perform(c => c.InsertOrReplace(ReportsSettingsEntry.Translate(reportsSettings)));
            RaiseSettingsUpdated(reportsSettings.FixtureId, reportsSettings);
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException(
                $"Error occurred when storing reports settings for fixture {reportsSettings.FixtureId}.", e);
        }
    }

    public void Delete(string fixtureId)
    {
        try
        {
            _repository.Perform(c =>
            {
                // Finding the row first means that an unknown fixture returns without calling
                // Delete.
                ReportsSettingsEntry? settings = c.Find<ReportsSettingsEntry>(fixtureId);
                if (settings is null)
                {
                    return;
                }

                c.Delete(settings);
            });
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException(
                $"Error occurred when deleting reports settings for fixture {fixtureId}.", e);
        }
    }

    public LocalStorage.ReportsSettings.ReportsSettings? Get(string fixtureId)
    {
        try
        {
            // Returns null when no settings row has this fixture id.
            return ReportsSettingsEntry.Translate(_repository.Perform(c => c.Find<ReportsSettingsEntry>(fixtureId)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException(
                $"Error occurred when loading reports settings for fixture {fixtureId}.", e);
        }
    }

    private void RaiseSettingsUpdated(string fixtureId, LocalStorage.ReportsSettings.ReportsSettings? settings)
    {
        try
        {
            // Handlers run synchronously inside Store; any exception they throw is logged here and
            // not passed on.
            SettingsUpdated?.Invoke(this, new ReportsSettingsArgs(fixtureId, settings));
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error occurred when raising event for updated reports settings for fixture {fixtureId}.");
        }
    }
}
