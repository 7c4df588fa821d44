/*
 * Two shared Json.NET settings for game setup data: Read adds BooleanJsonConverter and
 * EnumSerializer after StringEnumConverter, while Write uses only StringEnumConverter, so enums
 * are written by name.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public static class GameSetupSerializerSettings
    {
        public static JsonSerializerSettings Read { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new StringEnumConverter(), new BooleanJsonConverter(), new EnumSerializer() }
        };

        public static JsonSerializerSettings Write { get; } = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };
    }
}
