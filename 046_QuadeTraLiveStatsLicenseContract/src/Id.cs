/*
 * Identifies a fixture by up to three keys: two nullable numeric ids and an external string id,
 * serialized under the same names by both serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record Id()
{
    [DataMember(Name = "quadeTraId")]
    [JsonPropertyName("quadeTraId")]
    public required long? QuadeTraId { get; init; }

    [DataMember(Name = "statsEngineId")]
    [JsonPropertyName("statsEngineId")]
    public required long? StatsEngineId { get; init; }

    [DataMember(Name = "statsEngineExternalId")]
    [JsonPropertyName("statsEngineExternalId")]
    public required string StatsEngineExternalId { get; init; }
}
