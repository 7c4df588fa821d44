/*
 * Volleyball match rules added to the common setup: points to win a normal and a deciding set,
 * discipline, set count, substitutions per set, tie-break points and a golden-set flag.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball;

[DataContract]
public sealed record SetupDto : Common.SetupDto
{
    /// <summary>
    /// Every rule here is required but nullable. A JSON payload must carry each key yet may set it
    /// to null, so null has to be handled for every rule.
    /// </summary>
    [DataMember(Name = "pointsToWinSet")]
    [JsonPropertyName("pointsToWinSet")]
    public required int? PointsToWinSet { get; init; }

    [DataMember(Name = "pointsToWinDeciderSet")]
    [JsonPropertyName("pointsToWinDeciderSet")]
    public required int? PointsToWinDeciderSet { get; init; }
    
    [DataMember(Name = "discipline")]
    [JsonPropertyName("discipline")]
    public required string? Discipline { get; init; }
    
    [DataMember(Name = "sets")]
    [JsonPropertyName("sets")]
    public required int? Sets { get; init; }

    [DataMember(Name = "substitutionsAllowedPerSet")]
    [JsonPropertyName("substitutionsAllowedPerSet")]
    public required int? SubstitutionsAllowedPerSet { get; init; }

    [DataMember(Name = "pointsTieBreak")]
    [JsonPropertyName("pointsTieBreak")]
    public required int? PointsTieBreak { get; init; }

    [DataMember(Name = "useGoldenSet")]
    [JsonPropertyName("useGoldenSet")]
    public required bool? UseGoldenSet { get; init; }
}
