namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

using System.Runtime.Serialization;
using Common = QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using System.Text.Json.Serialization;

/// <summary>
/// Ice hockey player counts on top of the shared player fields. Each count is nullable, so null
/// means the value was not sent, not zero; saves and shutouts are documented as sent only for
/// goalies. The three nested statistics objects are required and typed non-null, so callers must
/// always supply them. DataMember and JsonPropertyName carry the same wire names, so both
/// serializers read and write identical keys.
/// </summary>
[DataContract]
public sealed record PlayerStatisticsDto : Common.PlayerStatisticsDto
{
    /// <summary>
    /// Player assists count
    /// </summary>
    [DataMember(Name = "assists")]
    [JsonPropertyName("assists")]
    public required int? Assists { get; init; }

    /// <summary>
    /// Player blocks count
    /// </summary>
    [DataMember(Name = "blocks")]
    [JsonPropertyName("blocks")]
    public required int? Blocks { get; init; }

    /// <summary>
    /// Player goals count
    /// </summary>
    [DataMember(Name = "goals")]
    [JsonPropertyName("goals")]
    public required int? Goals { get; init; }

    /// <summary>
    /// Player shots count
    /// </summary>
    [DataMember(Name = "shots")]
    [JsonPropertyName("shots")]
    public required int? Shots { get; init; }

    /// <summary>
    /// Player saves count
    ///
    /// Saves count is sent only for goalies
    /// </summary>
    [DataMember(Name = "saves")]
    [JsonPropertyName("saves")]
    public required int? Saves { get; init; }

    /// <summary>
    /// Player shutouts count
    ///
    /// Shutouts count is sent only for goalies
    /// </summary>
    [DataMember(Name = "shutouts")]
    [JsonPropertyName("shutouts")]
    public required int? Shutouts { get; init; }

    /// <summary>
    /// Player faceoffs statistics
    /// </summary>
    [DataMember(Name = "faceoffsStatistics")]
    [JsonPropertyName("faceoffsStatistics")]
    public required PlayerFaceoffsStatisticsDto FaceoffsStatistics { get; init; }

    /// <summary>
    /// Player penalties statistics
    /// </summary>
    [DataMember(Name = "penaltiesStatistics")]
    [JsonPropertyName("penaltiesStatistics")]
    public required PlayerPenaltiesStatisticsDto PenaltiesStatistics { get; init; }

    /// <summary>
    /// Player shootouts statistics
    /// </summary>
    [DataMember(Name = "shootoutsStatistics")]
    [JsonPropertyName("shootoutsStatistics")]
    public required PlayerShootoutsStatisticsDto ShootoutsStatistics { get; init; }
}
