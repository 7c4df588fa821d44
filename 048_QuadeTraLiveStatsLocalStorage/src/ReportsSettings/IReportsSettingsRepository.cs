/*
 * Contract to fetch, store or delete a fixture's reports settings by fixture id, exposing a
 * SettingsUpdated event that listeners can subscribe to.
 */
using System;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings
{
    public interface IReportsSettingsRepository
    {
        event EventHandler<ReportsSettingsArgs> SettingsUpdated;

        ReportsSettings Get(string fixtureId);
        void Store(ReportsSettings reportsSettings);
        void Delete(string fixtureId);
    }
}
