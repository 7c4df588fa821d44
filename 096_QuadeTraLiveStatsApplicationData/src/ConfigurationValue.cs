using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ApplicationData.Contracts.V1;

/// <summary>
/// Represents a named configuration value.
/// </summary>
[DataContract]
public sealed record ConfigurationValue
{
    /// <summary>
    /// Gets the name of the configuration setting.
    /// </summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>
    /// Gets the configuration setting's value.
    /// </summary>
    [DataMember(Name = "value")]
    [JsonPropertyName("value")]
    public object? Value { get; init; }

    /// <summary>
    /// Gets a value indicating whether or not this value is disabled.
    /// </summary>
    [DataMember(Name = "isDisabled")]
    [JsonPropertyName("isDisabled")]
    public bool IsDisabled { get; init; }
}
