using System;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public class EnvironmentVariablesConfigurationReader : IConfigurationReader
    {
        private readonly string _prefix;

        /// <summary>
        /// A blank prefix adds nothing. Otherwise the prefix is followed by an underscore, for
        /// example "APP" becomes "APP_".
        /// </summary>
        public EnvironmentVariablesConfigurationReader(string prefix)
        {
            if (string.IsNullOrWhiteSpace(prefix))
            {
                _prefix = "";
            } else
            {
                _prefix = $"{prefix}_";
            }
        }

        /// <summary>
        /// Gets a value of a configuration key
        /// </summary>
        /// <param name="key">Key of the value</param>
        /// <param name="defaultValue">Default value to use if the key does not exist</param>
        /// <typeparam name="T">Type of the variable to retrieve</typeparam>
        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            return TryGetValue(key, out T configurationValue) ? configurationValue : defaultValue;
        }

        /// <summary>
        /// Return the default value as a convenience
        /// </summary>
        /// <typeparam name="T">Type of the variable to retrieve</typeparam>
        public T UseDefaultReaderValue<T>(string key, T defaultValue)
        {
            return defaultValue;
        }

        /// <summary>
        /// Gets a value of a configuration key for a specific section
        /// </summary>
        /// <param name="section">Configuration section for the value</param>
        /// <param name="key">Key of the value</param>
        /// <param name="defaultValue">Default value to use if the key,section pair does not exist</param>
        /// <typeparam name="T">Type of the variable to retrieve</typeparam>
        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            return TryGetValue(section, key, out T configurationValue) ? configurationValue : defaultValue;
        }

        /// <summary>
        /// Attempts to get a value of a configuration key
        /// </summary>
        /// <param name="key">Key of the value</param>
        /// <param name="value">Value associated with key</param>
        /// <typeparam name="T">Type of the variable to retrieve</typeparam>
        public bool TryGetValue<T>(string key, out T value)
        {
            return TryGetValue(null, key, out value);
        }

        /// <summary>
        /// Attempts to get a value of a configuration key for a specific section
        /// </summary>
        /// <param name="section">Configuration section for the value</param>
        /// <param name="key">Key of the value</param>
        /// <param name="value">Value associated with key</param>
        /// <typeparam name="T">Type of the variable to retrieve</typeparam>
        public bool TryGetValue<T>(string section, string key, out T value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", (nameof(key)));
            }

            if(TryGetEnvironmentValue(section, key, out string stringValue))
            {
                value = ConfigValueConverter.ConvertToType<T>(stringValue);
                return true;
            }
            else
            {
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// An unset variable returns false. A variable set to an empty string still counts as found
        /// and is passed on to the converter.
        /// </summary>
        private bool TryGetEnvironmentValue(string section, string key, out string value)
        {
            var formattedKey = FormatKey(section, key);
            var environmentVariables = Environment.GetEnvironmentVariables();
            if(!environmentVariables.Contains(formattedKey))
            {
                value = "";
                return false;
            }
            var rawValue = environmentVariables[formattedKey];
            value = rawValue.ToString();
            return true;
        }

        /// <summary>
        /// Examples: section "db", key "host" and prefix "APP_" give "APP_DB_HOST". With no section
        /// and no prefix, the key is used unchanged, keeping its case.
        /// </summary>
        private string FormatKey(string section, string key)
        {
            var formattedKey = key;
            if (!string.IsNullOrWhiteSpace(section))
            {
                formattedKey = $"{section.ToUpper()}_{formattedKey.ToUpper()}";
            }

            if (!string.IsNullOrWhiteSpace(_prefix))
            {
                formattedKey = $"{_prefix}{formattedKey.ToUpper()}";
            }

            return formattedKey;
        }
    }
}
