/*
 * Immutable event arguments that pair a fixture id with its print and report settings; both are
 * set once in the constructor and have no setters.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// Carries the settings a fixture was given.
    /// </summary>
    public sealed class PrintSettingsEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public FixturePrintAndReportSettings Settings { get; }

        public PrintSettingsEventArgs(string fixtureId, FixturePrintAndReportSettings settings)
        {
            FixtureId = fixtureId;
            Settings = settings;
        }
    }
}
