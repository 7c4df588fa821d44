/*
 * Identifies which prematch data is wanted: sport, league, application, stream key and,
 * optionally, a provider.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1;

[DataContract]
public sealed record PrematchRequest
{
    [DataMember(Name = "sportId")]
    [JsonPropertyName("sportId")]
    public required int SportId { get; init; }

    /// <summary>
    /// Required but nullable: System.Text.Json rejects a payload that lacks this key, yet it
    /// accepts null. The same holds for the two members below, while PrematchProviderId may be left
    /// out.
    /// </summary>
    [DataMember(Name = "league")]
    [JsonPropertyName("league")]
    public required string? League { get; init; }
    
    [DataMember(Name = "applicationId")]
    [JsonPropertyName("applicationId")]
    public required int? ApplicationId { get; init; }
    
    [DataMember(Name = "streamKey")]
    [JsonPropertyName("streamKey")]
    public required string? StreamKey { get; init; }
    
    [DataMember(Name = "prematchProviderId")]
    [JsonPropertyName("prematchProviderId")]
    public int? PrematchProviderId { get; init; }
}
