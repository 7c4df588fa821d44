/*
 * Pairs an image URL with a type string; both are required and serialized as url and type.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record Image()
{
    [DataMember(Name = "url")]
    [JsonPropertyName("url")]
    public required string Url { get; init; }

    [DataMember(Name = "type")]
    [JsonPropertyName("type")]
    public required string Type { get; init; }
}
