/*
 * Reads typed configuration values from a parsed JSON object, either at the top level or inside
 * one nested section object. Factories parse a file or a string once; every lookup then lowercases
 * the first letter of the section and key, walks at most one level down and converts the found
 * token to the requested type. Missing keys, non-object sections and failed conversions all report
 * not found instead of throwing; only a blank key throws.
 */
#nullable enable

using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Configuration.Persistence.Json
{
    /// <remarks>
    /// This has to be the first configuration reader in the chain! Because config file is the only place providing
    /// defaults if section and key are not specified.
    /// </remarks>
    public sealed class JsonConfigurationReader : IConfigurationReader
    {
        /// <summary>
        /// Set once by the factories and only read afterwards.
        /// </summary>
        private readonly JObject _jsonObject;

        private JsonConfigurationReader(JObject jsonObject)
        {
            _jsonObject = jsonObject;
        }

        /// <summary>
        /// Reading the file and parsing it both throw on failure; no empty reader is returned.
        /// </summary>
        public static IConfigurationReader FromFile(string configFilePath)
        {
            string jsonString = File.ReadAllText(configFilePath);
            return FromJson(jsonString);
        }

        public static IConfigurationReader FromJson(string json)
        {
            var jsonObject = JObject.Parse(json);
            return new JsonConfigurationReader(jsonObject);
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            return TryGetValue(key, out T? value) ? value : defaultValue;
        }

        /// <summary>
        /// Ignores the key and always returns the caller's value, unlike the default-values reader,
        /// which looks the key up.
        /// </summary>
        public T UseDefaultReaderValue<T>(string key, T defaultValue)
        {
            return defaultValue;
        }

        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            return TryGetValue(section, key, out T? value) ? value : defaultValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // A null section makes TryParseKey search the root object.
            return TryGetValue(null, key, out value);
        }

        public bool TryGetValue<T>(string section, string key, out T value)
        {
            // A blank key throws ArgumentException rather than returning false; the section may be
            // null or blank.
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", nameof(key));
            }

            return TryParseKey(section, key, out value);
        }

        public T ToInstance<T>()
        {
            return _jsonObject.ToObject<T>()!;
        }

        private bool TryParseKey<T>(string? section, string key, out T value)
        {
            // For example, "WebapiUrl" becomes "webapiUrl". Apart from that first letter, matching
            // is case-sensitive.
            LowercaseInitial(ref section);
            LowercaseInitial(ref key);

            JToken token = _jsonObject;

            if (!string.IsNullOrEmpty(section))
            {
                // A section that is missing, or that holds a scalar or array, yields false, so the
                // cast below only ever sees a JObject.
                if (!_jsonObject.TryGetValue(section, out token!) || token is not JObject)
                {
                    value = default!;
                    return false;
                }
            }

            if (!((JObject)token).TryGetValue(key, out token!) || token is null)
            {
                value = default!;
                return false;
            }

            return TryConvertToObject(token, out value);
        }

        /// <summary>
        /// Any conversion exception counts as not found. For example, the string "abc" requested as
        /// int returns false instead of throwing.
        /// </summary>
        private static bool TryConvertToObject<T>(JToken token, out T value)
        {
            try
            {
                value = token.ToObject<T>()!;
                return true;
            }
            catch
            {
                value = default!;
                return false;
            }
        }

        private void LowercaseInitial(ref string? name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            name = char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }
}
