/*
 * Holds one report's settings JSON for one fixture, with the report type stored as an int. The row
 * is keyed by a composite string built from both.
 */
using SQLite;

using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    public class FixtureReportSettings
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string FixtureId { get; set; }
        public int ReportType { get; set; }
        public string SettingsJson { get; set; }

        public FixtureReportSettings(string fixtureId, ReportType reportType, string settings)
        {
            FixtureId = fixtureId;
            ReportType = (int)reportType;
            SettingsJson = settings;
            Key = ConstructKey(FixtureId, reportType);
        }

        public FixtureReportSettings() { }

        /// <summary>
        /// Builds the key as fixture id, hyphen, then the numeric report type. For example, fixture
        /// "F1" with type value 3 gives "F1-3".
        /// </summary>
        internal static string ConstructKey(string fixtureId, ReportType reportType)
        {
            return fixtureId + "-" + ((int)reportType).ToString();
        }
    }
}
