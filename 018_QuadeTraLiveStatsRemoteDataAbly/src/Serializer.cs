/*
 * Supplies three Newtonsoft.Json settings presets. All of them skip nulls, ignore reference loops
 * and write enums as strings; they differ in type names and property casing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Ably;
public static class Serializer
{
    /// <summary>
    /// Each getter builds a new settings object, so a caller can change the one it receives without
    /// affecting others. TypeNameHandling.All writes a $type entry for objects and collections.
    /// </summary>
    public static JsonSerializerSettings DefaultSettings => new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.All,
        NullValueHandling = NullValueHandling.Ignore,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        Converters = new List<JsonConverter> { new StringEnumConverter() }
    };

    /// <summary>
    /// This preset omits type names, so the output carries only the data itself.
    /// </summary>
    public static JsonSerializerSettings SchemaSettings => new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.None,
        NullValueHandling = NullValueHandling.Ignore,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        Converters = new List<JsonConverter> { new StringEnumConverter() }
    };

    /// <summary>
    /// This preset matches SchemaSettings except that property names are written in camelCase.
    /// </summary>
    public static JsonSerializerSettings UefSettings => new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.None,
        NullValueHandling = NullValueHandling.Ignore,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        ContractResolver = new DefaultContractResolver
        {
            NamingStrategy = new CamelCaseNamingStrategy()
        },
        Converters = new List<JsonConverter> { new StringEnumConverter() }
    };
}
