namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Football;

using System.Runtime.Serialization;
using Common = QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using System.Text.Json.Serialization;

/// <summary>
/// Football fixture with statistics for the competition and the conference. The statistics arrays
/// may be null, which is distinct from an empty array, while setup and periods setup are required
/// and non-null. Setup and PeriodsSetup here are the football types from this namespace.
/// </summary>
[DataContract]
public sealed record FixtureDto : Common.FixtureDto
{
    /// <summary>
    /// Player statistics  for a competition
    /// </summary>
    [DataMember(Name = "playersCompetitionStatistics")]
    [JsonPropertyName("playersCompetitionStatistics")]
    public required PlayerStatisticsDto[]? PlayersCompetitionStatistics { get; init; }

    /// <summary>
    /// Team statistics  for a competition
    /// </summary>
    [DataMember(Name = "teamsCompetitionStatistics")]
    [JsonPropertyName("teamsCompetitionStatistics")]
    public required Common.TeamStatisticsDto[]? TeamsCompetitionStatistics { get; init; }

    /// <summary>
    /// Team statistics  for the conference
    /// </summary>
    [DataMember(Name = "teamsConferenceStatistics")]
    [JsonPropertyName("teamsConferenceStatistics")]
    public required Common.TeamStatisticsDto[]? TeamsConferenceStatistics { get; init; }

    /// <summary>
    /// Competition setup
    /// </summary>
    [DataMember(Name = "setup")]
    [JsonPropertyName("setup")]
    public required SetupDto Setup { get; init; }

    /// <summary>
    /// Setup of fixture periods
    /// </summary>
    [DataMember(Name = "periodsSetup")]
    [JsonPropertyName("periodsSetup")]
    public required PeriodsSetupDto PeriodsSetup { get; init; }
}
