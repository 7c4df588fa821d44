using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.AmericanFootball;

/// <summary>The American Football fixture.</summary>
[DataContract]
public sealed record FixtureDto : Common.FixtureDto
{
    /// <summary>Initializes a new instance of the <see cref="FixtureDto"/> record.</summary>
    public FixtureDto()
    {
        // Start each statistics array empty rather than null. The properties are still required,
        // so object initializers must set them and System.Text.Json rejects payloads that omit
        // them. DataContractSerializer does not run constructors, so a data-contract payload
        // missing these members can still produce null arrays. Readers should not assume this
        // default is present.
        this.PlayersCompetitionStatistics = [];
        this.TeamsCompetitionStatistics = [];
        this.TeamsConferenceStatistics = [];
    }

    /// <summary>Gets the year by year competition statistics for players.</summary>
    [DataMember(Name = "playersCompetitionStatistics")]
    [JsonPropertyName("playersCompetitionStatistics")]
    public required PlayerStatisticsDto[] PlayersCompetitionStatistics { get; init; }

    /// <summary>Gets the year by year competition statistics for teams.</summary>
    [DataMember(Name = "teamsCompetitionStatistics")]
    [JsonPropertyName("teamsCompetitionStatistics")]
    public required TeamStatisticsDto[] TeamsCompetitionStatistics { get; init; }

    /// <summary>Gets the year by year statistics for the conferences participating.</summary>
    [DataMember(Name = "teamsConferenceStatistics")]
    [JsonPropertyName("teamsConferenceStatistics")]
    public required TeamStatisticsDto[] TeamsConferenceStatistics { get; init; }

    /// <summary>Gets the periods setup.</summary>
    [DataMember(Name = "periodsSetup")]
    [JsonPropertyName("periodsSetup")]
    public required PeriodsSetupDto? PeriodsSetup { get; init; }
}
