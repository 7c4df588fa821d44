/*
 * Holds the result of evaluating a configuration stack as an optional version plus a name-to-value
 * map, serialized under the same names by JSON and DataContract serializers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ApplicationData.Contracts.V1;

/// <summary>
/// Represents the result of a full configuration stack evaluation.
/// </summary>
[DataContract]
public sealed record ConfigurationResult
{
    /// <summary>
    /// Nullable; no default.
    /// </summary>
    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public string? Version { get; init; }

    /// <summary>
    /// Starts as an empty dictionary when not set.
    /// </summary>
    [DataMember(Name = "values")]
    [JsonPropertyName("values")]
    public IReadOnlyDictionary<string, object?> Values { get; init; } = new Dictionary<string, object?>();
}
