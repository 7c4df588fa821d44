/*
 * Shared Json.NET settings that write a type name only when the runtime type differs from the
 * declared type, and write enums as their names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public static class CommonSerializerSettings
{
    public static readonly JsonSerializerSettings DefaultSerializerSettings = new JsonSerializerSettings()
    {
        TypeNameHandling = TypeNameHandling.Auto,
        Converters = new List<JsonConverter> { new StringEnumConverter() }
    };
}
