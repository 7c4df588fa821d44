/*
 * Carries one name/value string pair, written under the keys "name" and "value" by both
 * DataContract and System.Text.Json serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record LicenseOption
{
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public required string Name { get; init; }
    
    [DataMember(Name = "value")]
    [JsonPropertyName("value")]
    public required string Value { get; init; }
}
