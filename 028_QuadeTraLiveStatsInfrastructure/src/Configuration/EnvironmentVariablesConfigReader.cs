/*
 * Reads typed settings from process environment variables by turning an optional section and a key
 * into one variable name, then converting the string it finds with ConfigValueConverter. Both
 * GetValueOrDefault overloads and the section-less TryGetValue lead to the section-aware
 * TryGetValue. That method builds the name with FormatKey and looks it up in a fresh snapshot of
 * the environment on every call.
 */
using System;
using System.Collections;

namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public class EnvironmentVariablesConfigReader : IConfigReader
    {
        /// <summary>
        /// Either empty or ending in an underscore, so FormatKey can join it to the rest of the
        /// name directly.
        /// </summary>
        private readonly string prefix;

        public EnvironmentVariablesConfigReader(string prefix)
        {
            if (String.IsNullOrWhiteSpace(prefix))
            {
                this.prefix = "";
                return;
            }

            this.prefix = prefix + "_";
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            if (TryGetValue(key, out T value) == false)
            {
                return defaultValue;
            }
            return value;
        }

        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            if (TryGetValue(section, key, out T value) == false)
            {
                return defaultValue;
            }
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            return TryGetValue(null, key, out value);
        }

        public bool TryGetValue<T>(string section, string key, out T value)
        {
            // A blank key is rejected with ArgumentException rather than reported as missing. A
            // null or blank section just means no section.
            if (String.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", "key");
            }

            if (TryGetEnvironmentValue(section, key, out string envValue))
            {
                value = ConfigValueConverter.ConvertToType<T>(envValue);
                return true;
            }

            // A missing variable gives default(T) and false, which GetValueOrDefault replaces with
            // the caller's fallback.
            value = default;
            return false;
        }

        private bool TryGetEnvironmentValue(string section, string key, out string value)
        {
            string envKey = FormatKey(section, key);

            IDictionary env = Environment.GetEnvironmentVariables();
            bool success = env.Contains(envKey);
            if (success)
            {
                object envValue = env[envKey];
                value = envValue.ToString();
            }
            else
            {
                value = "";
            }

            return success;
        }

        /// <summary>
        /// Example: prefix "app", section "Db" and key "host" give "DB_HOST" and then
        /// "app_DB_HOST". The prefix keeps its own casing. With neither a section nor a prefix, the
        /// key is used exactly as given, without uppercasing.
        /// </summary>
        private string FormatKey(string section, string key)
        {
            string formattedKey = key;
            if (String.IsNullOrWhiteSpace(section) == false)
            {
                formattedKey = section.ToUpper() + "_" + formattedKey.ToUpper();
            }

            if (String.IsNullOrWhiteSpace(prefix) == false)
            {
                formattedKey = prefix + formattedKey.ToUpper();
            }

            return formattedKey;
        }
    }
}
