using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ApplicationSettings
{
    /// <summary>
    /// General application key/value settings.
    /// </summary>
    [global::SQLite.Table("ApplicationSettings")]
    public sealed class ApplicationSettingsEntry
    {
        /// <summary>
        /// The unique identifier for the key/value pair.
        /// </summary>
        [global::SQLite.PrimaryKey]
        public string Id { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Translates the given model instance into an entry instance
        /// </summary>
        public static ApplicationSettingsEntry Translate(QuadeTra.LiveStats.LocalStorage.ApplicationSettings.ApplicationSettings model)
        {
            // A null model yields a null entry, though the repository here always builds a model
            // before translating.
            if (model == null)
            {
                return null;
            }

            // The setting key is the primary key, so each key holds exactly one value.
            return new ApplicationSettingsEntry
            {
                Id = model.Key,
                Value = model.Value
            };
        }
    }
}
