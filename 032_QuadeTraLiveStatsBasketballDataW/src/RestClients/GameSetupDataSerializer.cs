/*
 * Turns fixture JSON text into a Fixture graph and back again, using separate converter lists for
 * reading and writing.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients
{
    public static class GameSetupDataSerializer
    {
        public static Fixture Deserialize(string data)
        {
            // Null or empty text returns null without calling Json.NET.
            return string.IsNullOrEmpty(data) ? null : JsonConvert.DeserializeObject<Fixture>(data, ReadSettings);
        }

        public static string Serialize(Fixture fixture)
        {
            return JsonConvert.SerializeObject(fixture, WriteSettings);
        }

        /// <summary>
        /// Json.NET uses the first listed converter whose CanConvert matches. StringEnumConverter
        /// is listed ahead of EnumSerializer, so it handles enums that carry no attribute, while
        /// property attributes take precedence over this list.
        /// </summary>
        private static JsonSerializerSettings ReadSettings { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter(), 
                new BooleanJsonConverter(),
                new EnumSerializer()
            }
        };

        /// <summary>
        /// When writing, enum values are emitted as their names.
        /// </summary>
        private static JsonSerializerSettings WriteSettings { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };
    }
}
