/*
 * Stores one fixture's print and report settings as a single JSON string in a SQLite row keyed by
 * fixture id. The constructor serializes the settings with Json.NET. ToDto deserializes them and,
 * if the default printer is missing from its own printer options list, adds it there with its copy
 * count.
 */
using Newtonsoft.Json;
using SQLite;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class FixturePrintSettings
    {
        [PrimaryKey]
        public string FixtureId { get; set; }

        public string SettingsJson { get; set; }

        public FixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings)
        {
            this.FixtureId = fixtureId;
            this.SettingsJson = JsonConvert.SerializeObject(settings);
        }

        /// <summary>
        /// The parameterless constructor lets sqlite-net create instances when reading rows.
        /// </summary>
        public FixturePrintSettings() { }

        public FixturePrintAndReportSettings ToDto()
        {
            try
            {
                var fixtureSettings = JsonConvert.DeserializeObject<FixturePrintAndReportSettings>(this.SettingsJson);
                var defaultPrintSettings = fixtureSettings?.DefaultPrintSettings;

                // Example: with PrinterName "A" and options listing only "B", the result lists B
                // then A, with A given NumberOfCopies copies. If "A" is already listed, or
                // PrinterName is empty, nothing changes.
                if (defaultPrintSettings != null
                    && !string.IsNullOrEmpty(defaultPrintSettings.PrinterName)
                    && defaultPrintSettings.PrintersOptions.All(p => p.PrinterName != defaultPrintSettings.PrinterName))
                {
                    fixtureSettings.DefaultPrintSettings.PrintersOptions = defaultPrintSettings.PrintersOptions.Append(
                        new PrinterOptions(defaultPrintSettings.PrinterName, defaultPrintSettings.NumberOfCopies)).ToArray();
                }

                return fixtureSettings;
            }
            catch
            {
                // The caller gets default settings rather than an error.
                return new FixturePrintAndReportSettings();
            }            
        }        
    }
}
