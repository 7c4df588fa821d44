/*
 * Reads a JSON array of name/value license entries into a LicenseOptions object and does not
 * support writing. A null token yields default options, and any token other than an array start
 * throws. Entries whose value lower-cases to "yes" count as enabled, and cloud backup is allowed
 * only when one of them is named EnableCloudBackup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuadeTra.eScoresheet.Volleyball.Licensing.Models;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Serialization
{
    public class LicenseOptionsConverter : JsonConverter
    {
        /// <summary>
        /// Builds a new instance on each access, so callers never share one default object.
        /// </summary>
        private static LicenseOptions DefaultLicenseOptions => new LicenseOptions();

        /// <summary>
        /// Json.NET skips this converter when writing, so WriteJson is not reached by normal
        /// serialization.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException("Converter is read-only.");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return DefaultLicenseOptions;
            }
            if (reader.TokenType != JsonToken.StartArray)
            {
                throw new JsonSerializationException(
                    $"Unexpected token parsing type. Expected StartArray, got {reader.TokenType}.");
            }

            var jArray = JToken.Load(reader);
            var licenseOptionsRaw = jArray.ToObject<List<LicenseOptionRaw>>();

            return licenseOptionsRaw != null ? ConvertLicenseOptions(licenseOptionsRaw) : DefaultLicenseOptions;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(LicenseOptions);
        }

        private static LicenseOptions ConvertLicenseOptions(IEnumerable<LicenseOptionRaw> licenseOptionsRaw)
        {
            // Example: a Value of "YES" for EnableCloudBackup sets IsCloudBackupAllowed to true,
            // while "no" or a null Value leaves it false.
            var licenseOptions = licenseOptionsRaw.Where(o => o.Value?.ToLower() == "yes")
                .Select(o => o.Name);

            return new LicenseOptions
            {
                IsCloudBackupAllowed = licenseOptions.Contains(LicenseOptionName.EnableCloudBackup)
            };
        }
    }
}
