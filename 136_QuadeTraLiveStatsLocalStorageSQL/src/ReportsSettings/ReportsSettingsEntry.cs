/*
 * Stores a whole reports-settings model as one JSON string in table ReportSettings, keyed by its
 * fixture id, so each fixture has at most one row. Reading deserializes that JSON; the Id column
 * itself is not read back, and the fixture id comes from the JSON.
 */
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using Newtonsoft.Json;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings
{
    [Table("ReportSettings")]
    public sealed class ReportsSettingsEntry
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Settings { get; set; }

        public static ReportsSettingsEntry Translate(QuadeTra.LiveStats.LocalStorage.ReportsSettings.ReportsSettings model)
        {
            if (model == null)
            {
                return null;
            }

            return new ReportsSettingsEntry
            {
                Id = model.FixtureId,
                Settings = JsonConvert.SerializeObject(model)
            };
        }
        public static QuadeTra.LiveStats.LocalStorage.ReportsSettings.ReportsSettings Translate(ReportsSettingsEntry entry)
        {
            if (entry == null)
            {
                return null;
            }
            return JsonConvert.DeserializeObject<QuadeTra.LiveStats.LocalStorage.ReportsSettings.ReportsSettings>(entry.Settings);
            
        }
    }
}
