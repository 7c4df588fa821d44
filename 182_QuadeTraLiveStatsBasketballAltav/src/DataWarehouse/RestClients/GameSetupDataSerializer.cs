/*
 * Converts a Fixture to and from JSON with Json.NET. Reading registers StringEnumConverter and
 * BooleanJsonConverter, while writing registers only StringEnumConverter, so enums are written as
 * names. A null or empty input short-circuits to null before any parsing.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients
{
    public static class GameSetupDataSerializer
    {
        /// <summary>
        /// Internal rather than private, so other code in this assembly can read with the same
        /// converters.
        /// </summary>
        internal static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings()
        {
            Converters = new List<JsonConverter>() { new StringEnumConverter(), new BooleanJsonConverter() }
        };

        private static readonly JsonSerializerSettings WriteSettings = new JsonSerializerSettings()
        {
            Converters = new List<JsonConverter>() { new StringEnumConverter() }
        };

        public static Fixture Deserialize(string data)
        {
            // A null or empty string returns null without calling Json.NET; any other text is
            // parsed and may throw if it is not valid JSON.
            return String.IsNullOrEmpty(data) ? null : JsonConvert.DeserializeObject<Fixture>(data, ReadSettings);
        }

        public static string Serialize(Fixture fixture)
        {
            // A null fixture serializes to the text "null".
            return JsonConvert.SerializeObject(fixture, WriteSettings);
        }
    }
}
