/*
 * Per-player shootout attempts with made and missed counts, under the same keys in both
 * serializers; nothing here checks that made plus missed equals attempts.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record PlayerShootoutsStatisticsDto
{
    [DataMember(Name = "shootouts")]
    [JsonPropertyName("shootouts")]
    public required int? Shootouts { get; init; }
    
    [DataMember(Name = "shootoutsMade")]
    [JsonPropertyName("shootoutsMade")]
    public required int? ShootoutsMade { get; init; }
    
    [DataMember(Name = "shootoutsMissed")]
    [JsonPropertyName("shootoutsMissed")]
    public required int? ShootoutsMissed { get; init; }
}
