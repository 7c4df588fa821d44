/*
 * Holds the Newtonsoft.Json settings for fixture JSON. Reads turn enum names into values and
 * accept flexible booleans through BooleanJsonConverter. Writes emit enum names and plain
 * true/false literals. Deserialize returns null for null or empty input, while whitespace-only
 * input still goes to the parser. DataWarehouseClient shares the same ReadSettings instance.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient
{
    public static class GameSetupDataSerializer
    {
        internal static JsonSerializerSettings ReadSettings { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter(),
                new BooleanJsonConverter()
            }
        };

        private static JsonSerializerSettings WriteSettings { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter>
            {
                new StringEnumConverter()
            }
        };

        public static Fixture Deserialize(string data) => string.IsNullOrEmpty(data) ? null : JsonConvert.DeserializeObject<Fixture>(data, ReadSettings);

        public static string Serialize(Fixture fixture) => JsonConvert.SerializeObject(fixture, WriteSettings);
    }
}
