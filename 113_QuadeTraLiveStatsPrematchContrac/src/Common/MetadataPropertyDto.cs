using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Represents a metadata property.
/// </summary>
[DataContract]
public sealed record MetadataPropertyDto
{
    /// <summary>The property name.</summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>The property value.</summary>
    [DataMember(Name = "value")]
    [JsonPropertyName("value")]
    public required string Value { get; init; }

    /// <summary>A value indicating whether the property is deleted.</summary>
    [DataMember(Name = "isDeleted")]
    [JsonPropertyName("isDeleted")]
    public required bool IsDeleted { get; init; }
}
