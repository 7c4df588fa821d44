using System;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings
{
    /// <summary>
    /// A repository to store <see cref="ReportsSettings"/> from repo.
    /// </summary>
    /// <typeparam name="T">The type of reports settings</typeparam>
    public interface IReportsSettingsRepository<T> where T : ReportsSettings
    {
        /// <summary>
        /// A event raised when a reports settings is <see cref="Store"/>.
        /// </summary>
        event EventHandler<ReportsSettingsArgs<T>> SettingsUpdated;

        /// <summary>
        /// Fetch a reports settings previously stored.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        /// <returns>the reports settings</returns>
        T Get(string fixtureId);

        /// <summary>
        /// Store the reports settings.
        /// </summary>
        /// <param name="reportsSettings">the reports settings to store</param>
        void Store(T reportsSettings);

        /// <summary>
        /// Delete the reports settings from repo.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        void Delete(string fixtureId);
    }
}
