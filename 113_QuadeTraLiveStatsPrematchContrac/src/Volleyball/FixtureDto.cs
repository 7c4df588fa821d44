/*
 * Volleyball prematch fixture payload made of the common fixture plus competition player and team
 * statistics, conference team statistics, volleyball setup and the shared period setup.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball;

[DataContract]
public sealed record FixtureDto : Common.FixtureDto
{
    [DataMember(Name = "playersCompetitionStatistics")]
    [JsonPropertyName("playersCompetitionStatistics")]
    public required Common.PlayerStatisticsDto[] PlayersCompetitionStatistics { get; init; } = [];

    [DataMember(Name = "teamsCompetitionStatistics")]
    [JsonPropertyName("teamsCompetitionStatistics")]
    public required Common.TeamStatisticsDto[] TeamsCompetitionStatistics { get; init; } = [];

    [DataMember(Name = "teamsConferenceStatistics")]
    [JsonPropertyName("teamsConferenceStatistics")]
    public required Common.TeamStatisticsDto[] TeamsConferenceStatistics { get; init; } = [];

    [DataMember(Name = "setup")]
    [JsonPropertyName("setup")]
    public required SetupDto Setup { get; init; }
    
    [DataMember(Name = "periodsSetup")]
    [JsonPropertyName("periodsSetup")]
    public required Common.PeriodsSetupDto PeriodsSetup { get; init; }
}
