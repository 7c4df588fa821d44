/*
 * Per-player penalty tally of penalty count and penalty minutes, both required in object
 * initializers but allowed to be null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record PlayerPenaltiesStatisticsDto
{
    [DataMember(Name = "penalties")]
    [JsonPropertyName("penalties")]
    public required int? Penalties { get; init; }

    [DataMember(Name = "penaltyMinutes")]
    [JsonPropertyName("penaltyMinutes")]
    public required int? PenaltyMinutes { get; init; }
}
