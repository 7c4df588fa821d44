/*
 * Holds extra per-player values as a sealed record. Its keys match under both DataContract and
 * System.Text.Json serialization.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

[DataContract]
public sealed record PlayerCustomValuesDto
{
    [DataMember(Name = "statCrewNumber")]
    [JsonPropertyName("statCrewNumber")]
    public required string? StatCrewNumber { get; init; }

    [DataMember(Name = "enrollmentAgeGroup")]
    [JsonPropertyName("enrollmentAgeGroup")]
    public required string? EnrollmentAgeGroup { get; init; }

    /// <summary>
    /// Kept as a nullable int, so a player with no line can carry null instead of zero.
    /// </summary>
    [DataMember(Name = "lineNumber")]
    [JsonPropertyName("lineNumber")]
    public required int? LineNumber { get; init; }
}
