/*
 * Carries an authentication request, giving each property the same camelCase wire name under both
 * DataContract serialization and System.Text.Json so either serializer reads and writes identical
 * field names.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Authentication.Contracts.V1;

[DataContract]
public sealed record AuthenticationRequest
{
    [DataMember(Name = "sportId")]
    [JsonPropertyName("sportId")]
    public required int SportId { get; init; }

    [DataMember(Name = "league")]
    [JsonPropertyName("league")]
    public required string League { get; init; }

    [DataMember(Name = "streamKey")]
    [JsonPropertyName("streamKey")]
    public required string StreamKey { get; init; }

    /// <summary>
    /// Support and ApplicationId are nullable and not required, so they may be left unset and stay
    /// null when absent from input.
    /// </summary>
    [DataMember(Name = "support")]
    [JsonPropertyName("support")]
    public bool? Support { get; init; }
    
    [DataMember(Name = "applicationId")]
    [JsonPropertyName("applicationId")]
    public int? ApplicationId { get; init; }
}
