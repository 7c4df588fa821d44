/*
 * Maps report settings between the domain model and a row of table ReportTypeSettings, whose
 * primary key Id takes the model's Key. The repository writes rows through the first Translate and
 * reads them through the second. Its Get finds a row only when the stored Id equals the key that
 * ConstructKey builds for the same fixture and report type.
 */
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using Newtonsoft.Json;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings
{
    [Table("ReportTypeSettings")]
    public sealed class ReportSettingsEntry
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string FixtureId { get; set; }

        public string ReportType { get; set; }

        public string Settings { get; set; }

        public static ReportSettingsEntry Translate(LocalStorage.ReportsSettings.ReportSettings model)
        {
            // A null model maps to a null entry rather than throwing.
            if (model == null)
            {
                return null;
            }

            return new ReportSettingsEntry
            {
                Id = model.Key,
                FixtureId = model.FixtureId,
                ReportType = model.ReportType,
                Settings = model.Settings
            };
        }

        public static LocalStorage.ReportsSettings.ReportSettings Translate(ReportSettingsEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            // The Id column is not passed on; the model is rebuilt from fixture, report type and
            // settings text alone.
            return new LocalStorage.ReportsSettings.ReportSettings(entry.FixtureId, entry.ReportType, entry.Settings);
        }
    }
}
