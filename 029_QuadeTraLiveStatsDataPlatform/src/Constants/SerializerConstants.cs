using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.DataPlatform.Constants;

/// <summary>
/// Serializer constants
/// </summary>
public static class SerializerConstants
{
    /// <summary>
    /// JSON Serializer Settings for the uef stream
    /// </summary>
    public static readonly JsonSerializerSettings UefJsonSettings = new()
    {
        TypeNameHandling = TypeNameHandling.None,
        NullValueHandling = NullValueHandling.Ignore,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
        Converters = new List<JsonConverter> { new StringEnumConverter() }
    };
}
