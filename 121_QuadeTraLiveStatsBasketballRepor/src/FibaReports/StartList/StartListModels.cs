/*
 * Models the team data for the start list. TeamModel resolves the team's code and name in either
 * international or local form. It wraps the team's stored statistics in Statistics, which turns
 * totals into per-game averages and copies percentages as stored.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;

public class Statistics
{
    public int? GamesPlayed { get; }
    public decimal? PointsPerGame { get; }
    public decimal? PlusMinus { get; }
    public decimal? FieldGoalsPercentage { get; }
    public decimal? ThreePointsPercentage { get; }
    public decimal? FreeThrowsPercentage { get; }
    public decimal? ReboundsPerGame { get; }
    public decimal? AssistsPerGame { get; }
    public decimal? MinnutesPerGame { get; }

    /// <summary>
    /// When the input statistics are null, the constructor returns early and every property stays
    /// null.
    /// </summary>
    public Statistics(LiveStats.Basketball.LocalStorage.Models.V2.Statistics? dwhStats)
    {
        if (dwhStats == null)
        {
            return;
        }

        // GamesPlayed is assigned first because both GetStatsPerGame overloads read it.
        GamesPlayed = dwhStats.Games;
        PointsPerGame = GetStatsPerGame(dwhStats.Points);
        PlusMinus = GetStatsPerGame(dwhStats.PlusMinusPoints);
        FieldGoalsPercentage = dwhStats.FieldGoalsPercentage;
        ThreePointsPercentage = dwhStats.ThreePointersPercentage;
        FreeThrowsPercentage = dwhStats.FreeThrowsPercentage;
        ReboundsPerGame = GetStatsPerGame(dwhStats.ReboundsTotal);
        AssistsPerGame = GetStatsPerGame(dwhStats.Assists);
        MinnutesPerGame = GetStatsPerGame(dwhStats.Minutes);
    }

    private decimal? GetStatsPerGame(int statistic)
    {
        // When GamesPlayed is null, the raw total is returned. When it is 0, the total is divided
        // by 1. Otherwise it is averaged: 120 points over 8 games gives 15.
        return GamesPlayed == null ? statistic : ((decimal)statistic) / (GamesPlayed == 0 ? 1 : GamesPlayed);
    }

    /// <summary>
    /// Follows the same null and zero rules as the int overload.
    /// </summary>
    private decimal? GetStatsPerGame(decimal statistic)
    {
        return GamesPlayed == null ? statistic : statistic / (GamesPlayed == 0 ? 1 : GamesPlayed);
    }
}

public class TeamModel
{
    public string ShortCode { get; }
    public string Name { get; }
    public Statistics Stats { get; }
    public TeamMemberInfoDtoV2[] Coaches { get; }
    public PlayerModel[] Players { get; }

    public TeamModel(
        TeamGeneralInfoDtoV2 teamData,
        TeamMemberInfoDtoV2[] coaches,
        PlayerModel[] players,
        LiveStats.Basketball.LocalStorage.Models.V2.Statistics? teamStatistics,
        bool useInternationalNames)
    {
        // A true flag selects NamesFormat.International for both the code and the name; false
        // selects NamesFormat.Local.
        ShortCode = teamData.GetCode(useInternationalNames ? NamesFormat.International : NamesFormat.Local);
        Name = teamData.GetName(useInternationalNames ? NamesFormat.International : NamesFormat.Local);
        Stats = new Statistics(teamStatistics);
        Coaches = coaches;
        Players = players;
    }
}
