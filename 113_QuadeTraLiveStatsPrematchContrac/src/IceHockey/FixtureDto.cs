/*
 * Ice hockey prematch fixture payload that extends the common fixture with competition player and
 * team statistics, conference team statistics, and game, period and penalty setup. Each member is
 * exposed under one camelCase name shared by DataContract and System.Text.Json serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record FixtureDto : Common.FixtureDto
{
    /// <summary>
    /// The element type resolves from the ice hockey namespace scope, not Common, unlike the team
    /// statistics arrays. Record equality compares these arrays by reference, not by content.
    /// </summary>
    [DataMember(Name = "playersCompetitionStatistics")]
    [JsonPropertyName("playersCompetitionStatistics")]
    public required PlayerStatisticsDto[] PlayersCompetitionStatistics { get; init; } = [];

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
    public required PeriodsSetupDto PeriodsSetup { get; init; }

    [DataMember(Name = "penaltySetup")]
    [JsonPropertyName("penaltySetup")]
    public required PenaltySetupDto PenaltySetup { get; init; }
}
