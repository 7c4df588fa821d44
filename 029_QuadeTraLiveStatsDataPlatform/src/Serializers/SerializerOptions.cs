/*
 * Holds two shared JSON option sets, each built once on first access through Lazy. Both use
 * camelCase names, skip read-only properties and write enums as strings, and the consumption set
 * also matches property names case-insensitively when reading incoming keys.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public static class SerializerOptions
{
    public static JsonSerializerOptions Json => _jsonSerializerOptions.Value;
    public static JsonSerializerOptions JsonConsumption => _jsonConsumptionSerializerOptions.Value;
    
    /// <summary>
    /// Lazy's default mode makes creation thread-safe, so concurrent first reads get the same
    /// instance.
    /// </summary>
    private static readonly Lazy<JsonSerializerOptions> _jsonSerializerOptions = 
        new(CreateJsonOptions);
    
    private static readonly Lazy<JsonSerializerOptions> _jsonConsumptionSerializerOptions = 
        new(CreateJsonConsumptionOptions);
    
    private static JsonSerializerOptions CreateJsonOptions() => new()
    {
        IgnoreReadOnlyProperties = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() }
    };
    
    private static JsonSerializerOptions CreateJsonConsumptionOptions() => new()
    {
        IgnoreReadOnlyProperties = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter() }
    };
}
