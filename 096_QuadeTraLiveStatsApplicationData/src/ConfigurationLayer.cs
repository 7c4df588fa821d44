using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ApplicationData.Contracts.V1;

/// <summary>
/// Represents a configuration layer which can be inserted into the configuration stack.
/// </summary>
[DataContract]
public sealed record ConfigurationLayer
{
    /// <summary>
    /// Gets the version identifier for this layer of configuration.
    /// </summary>
    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public string? Version { get; init; }

    /// <summary>
    /// Gets the named values in this configuration layer.
    /// </summary>
    [DataMember(Name = "values")]
    [JsonPropertyName("values")]
    public IReadOnlyCollection<ConfigurationValue> Values { get; init; } = [];
}
