using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ApplicationSettings
{
    /// <summary>
    /// Manages storage of application settings objects in a SQLite database.
    /// </summary>
    public sealed class SQLiteApplicationSettingsRepository : IApplicationSettingsRepository
    {
        private readonly SQLiteRepository _repository;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SQLiteApplicationSettingsRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Gets the value for the given key from the store.
        /// </summary>
        public string Get(string key, string defaultValue = "")
        {
            try
            {
                // A missing key and a stored null value both fall back to defaultValue, so callers
                // cannot tell the two apart. With the default argument, both give an empty string.
                return _repository.Perform(connection =>
                {
                    return connection.Find<ApplicationSettingsEntry>(key);
                })?.Value ?? defaultValue;
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when loading application settings for key {key}.", ex);
            }
        }

        /// <summary>
        /// Stores the given key/value pair to the store, replaces an existing entry if the key was previously used.
        /// </summary>
        public void Store(string key, string value)
        {
            try
            {
                // InsertOrReplace gives upsert semantics keyed on the setting key, so storing an
                // existing key overwrites its value.
                _repository.Perform(connection => connection.InsertOrReplace(ApplicationSettingsEntry.Translate(new QuadeTra.LiveStats.LocalStorage.ApplicationSettings.ApplicationSettings { Key = key, Value = value })));
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when storing application settings for key {key}.", ex);
            }
        }

        /// <summary>
        /// Deletes the given key and its value from the store if it does exist.
        /// </summary>
        public void Delete(string key)
        {
            try
            {
                _repository.Perform(connection =>
                {
                    // Finding the row first makes deleting an unknown key a no-op rather than an
                    // error.
                    var entry = connection.Find<ApplicationSettingsEntry>(key);
                    if (entry == null)
                    {
                        return;
                    }

                    connection.Delete(entry);
                });
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when deleting application settings for key {key}.", ex);
            }
        }
    }
}
