/*
 * Reads typed settings from a JSON object parsed once at creation, with keys at the top level or
 * one level down inside a section object. All lookups end in TryParseKey, which lowers the first
 * letter of the section and key to match camelCase properties. It then converts the token it finds
 * with ToObject.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public class JsonConfigReader : IConfigReader
    {
        private readonly JObject jsonObject;

        private JsonConfigReader(JObject jsonObject)
        {
            this.jsonObject = jsonObject;
        }

        public static IConfigReader FromFile(string configFilePath)
        {
            string fileContents = File.ReadAllText(configFilePath);
            return FromJson(fileContents);
        }

        public static IConfigReader FromJson(string json)
        {
            JObject jObject = JObject.Parse(json);
            return new JsonConfigReader(jObject);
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
            if (String.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Value is empty.", "key");
            }

            return TryParseKey(section, key, out value);
        }

        private bool TryParseKey<T>(string section, string key, out T value)
        {
            LowercaseInitial(ref section);
            LowercaseInitial(ref key);

            JToken nextToken = jsonObject;
            if (String.IsNullOrEmpty(section) == false)
            {
                // A section that is absent or is not an object, such as a number, counts as
                // missing, so the key lookup below never runs against a scalar.
                bool sectionFound = jsonObject.TryGetValue(section, out nextToken) && nextToken is JObject;
                if (sectionFound == false)
                {
                    value = default;
                    return false;
                }
            }

            // Without a section, nextToken is still the root, so the key is read from the top
            // level. The key is a single property name, not a path.
            if (nextToken is JObject nextObject && nextObject.TryGetValue(key, out nextToken))
            {
                value = nextToken.ToObject<T>();
                return true;
            }

            value = default;
            return false;
        }

        /// <summary>
        /// Only the first character changes, so "MaxUsers" becomes "maxUsers". Null or whitespace
        /// names are left as they are.
        /// </summary>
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
