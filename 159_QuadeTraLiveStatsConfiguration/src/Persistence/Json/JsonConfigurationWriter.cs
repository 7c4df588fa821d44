/*
 * Builds a JSON configuration document in memory, optionally starting from an existing file, and
 * writes it back as text. Keys and sections get a lowercase first letter, as the reader expects,
 * and a missing section is created as an empty object on first write. Values are serialized with
 * enums as names, and each write replaces any earlier value under the same key.
 */
#nullable enable

using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Configuration.Persistence.Json
{
    public sealed class JsonConfigurationWriter : IConfigurationWriter
    {
        /// <summary>
        /// Not readonly, because LoadFromFile replaces the whole object and discards earlier
        /// writes.
        /// </summary>
        private JObject _jsonObject;
        private readonly JsonSerializer _serializer;

        public JsonConfigurationWriter()
        {
            _jsonObject = new JObject();
            _serializer = new JsonSerializer();
            // Writing enums as names means an enum value is stored as its name rather than its
            // number.
            _serializer.Converters.Add(new StringEnumConverter());
            _serializer.Formatting = Formatting.Indented;
        }

        public void LoadFromFile(string configFilePath)
        {
            if (string.IsNullOrWhiteSpace(configFilePath))
            {
                throw new ArgumentException("Value is empty.", nameof(configFilePath));
            }

            string jsonString = File.ReadAllText(configFilePath);
            // Replaces the document outright, so values written before loading are lost.
            _jsonObject = JObject.Parse(jsonString);
        }

        public void WriteValue<T>(string key, T value)
        {
            AddValue(null, key, value);
        }

        public void WriteValue<T>(string section, string key, T value)
        {
            AddValue(section, key, value);
        }

        private void AddValue<T>(string? section, string key, T value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", nameof(key));
            }

            // The same first-letter lowercasing as the reader, so a written "WebapiUrl" is found
            // again under "webapiUrl".
            LowercaseInitial(ref key);
            LowercaseInitial(ref section);

            JToken? token = _jsonObject;

            if (!string.IsNullOrEmpty(section))
            {
                // The lookup is exact. If the section exists but holds a scalar, the key
                // assignment below throws, because a JValue has no children to set.
                token = _jsonObject.GetValue(section);

                if (token is null)
                {
                    var jsonObject = new JObject();
                    _jsonObject.Add(section, jsonObject);
                    token = _jsonObject.GetValue(section);
                }
            }

            // A null value becomes a JSON null under the key; it does not remove the key.
            JToken? valueToken = value is not null ? JToken.FromObject(value, _serializer) : null;

            if (token != null)
            {
                token[key] = valueToken;
            }
        }

        public void SaveToFile(string configFilePath)
        {
            if (string.IsNullOrWhiteSpace(configFilePath))
            {
                throw new ArgumentException("Value is empty.", nameof(configFilePath));
            }

            // Overwrites any existing file with the current document.
            File.WriteAllText(configFilePath, ToJson());
        }

        public string ToJson()
        {
            return _jsonObject.ToString();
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
