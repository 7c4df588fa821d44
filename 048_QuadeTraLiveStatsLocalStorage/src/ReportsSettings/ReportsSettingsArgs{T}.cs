using System;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings
{
    /// <summary>
    /// The argument of <see cref="IReportsSettingsRepository{T}.SettingsUpdated"/>
    /// </summary>
    /// <typeparam name="T">Type of the reports settings</typeparam>
    public class ReportsSettingsArgs<T> : EventArgs where T : ReportsSettings
    {
        /// <summary>
        /// the fixture id of the reports settings
        /// </summary>
        public string FixtureId { get; }

        /// <summary>
        /// The reports settings that just saved.
        /// </summary>
        public T ReportsSettings { get; }

        /// <summary>
        /// Constructor of the argument.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the reports settings</param>
        /// <param name="reportsSettings">the reports settings that just saved</param>
        public ReportsSettingsArgs(string fixtureId, T reportsSettings)
        {
            // The fixture id is taken as given and not checked against the id inside the settings,
            // so a handler should not assume the two always match.
            FixtureId = fixtureId;
            // Both properties are get-only, so the payload is fixed once the argument is built and
            // one handler cannot change what later handlers see.
            ReportsSettings = reportsSettings;
        }
    }
}
