/*
 * Bundles the license key, league, sport ID and application ID of one license request. All four
 * must be set when the record is built and cannot change afterwards. Both serializers write the
 * same camelCase keys.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.License.Contracts.V1;

[DataContract]
public sealed record LicenseRequest
{
    [DataMember(Name = "licenseKey")]
    [JsonPropertyName("licenseKey")]
    public required string LicenseKey { get; init; }
    
    [DataMember(Name = "sportId")]
    [JsonPropertyName("sportId")]
    public required int SportId { get; init; }
    
    [DataMember(Name = "league")]
    [JsonPropertyName("league")]
    public required string League { get; init; }
    
    [DataMember(Name = "applicationId")]
    [JsonPropertyName("applicationId")]
    public required int ApplicationId { get; init; }
}
