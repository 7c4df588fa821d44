/*
 * Builds or edits a JSON settings object in memory and writes it to a file. Callers may call
 * LoadFromFile to start from existing content, then call WriteValue as often as needed, then
 * SaveToFile. Both WriteValue overloads go through AddValue, which lowers the first letter of
 * names, creates a missing section object and serializes the value.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public class JsonConfigWriter : IConfigWriter
    {
        private JObject jsonObject;
        private readonly JsonSerializer serializer;

        public JsonConfigWriter()
        {
            jsonObject = new JObject();

            serializer = new JsonSerializer();
            // Enum values are stored as their names instead of numbers.
            serializer.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
            serializer.Formatting = Formatting.Indented;
        }

        public void LoadFromFile(string configFilePath)
        {
            if (String.IsNullOrWhiteSpace(configFilePath))
            {
                throw new ArgumentException("Value is empty.", "configFilePath");
            }

            string fileContents = File.ReadAllText(configFilePath);
            // Replaces the whole in-memory object, so values written before this call are
            // discarded.
            jsonObject = JObject.Parse(fileContents);
        }

        public void WriteValue<T>(string key, T value)
        {
            AddValue(null, key, value);
        }

        public void WriteValue<T>(string section, string key, T value)
        {
            AddValue(section, key, value);
        }

        private void AddValue<T>(string section, string key, T value)
        {
            if (String.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", "key");
            }

            LowercaseInitial(ref key);
            LowercaseInitial(ref section);

            JToken token = jsonObject;
            // A section missing from the object is created empty. An existing one is reused, so
            // repeated writes to the same section add keys to it.
            if (String.IsNullOrEmpty(section) == false)
            {
                token = jsonObject.GetValue(section);
                if (token == null)
                {
                    var newSection = new JObject();
                    jsonObject.Add(section, newSection);

                    token = jsonObject.GetValue(section);
                }
            }

            // A null value is assigned directly without going through the serializer. The indexer
            // overwrites a key that already exists.
            JToken newToken = value == null ? null : JToken.FromObject(value, serializer);
            if (token != null)
            {
                token[key] = newToken;
            }
        }

        public void SaveToFile(string configFilePath)
        {
            if (String.IsNullOrWhiteSpace(configFilePath))
            {
                throw new ArgumentException("Value is empty.", "configFilePath");
            }

            // Overwrites the file with the entire current object.
            File.WriteAllText(configFilePath, jsonObject.ToString());
        }

        private void LowercaseInitial(ref string name)
        {
            if (String.IsNullOrWhiteSpace(name))
            {
                return;
            }

            name = Char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }
}
