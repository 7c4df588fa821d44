/*
 * View model for the shot chart and shot area templates. The constructor wraps each team's details
 * and selected player ids in a TeamDetailsModel. It also builds each team's shooting details of
 * type T from that team's shots. The lookup methods let a template pick either side by TeamIdDto,
 * and the court type decides which court image the template draws on.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

public class ShotReportModel<T> : ReportModelBase where T : BaseShotReportTeamModel
{
    public bool Show2Pointers { get; set; }
    public bool Show3Pointers { get; set; }
    public bool ShowMade { get; set; }
    public bool ShowMissed { get; set; }
    public TeamDetailsModel Team1Info { get; set; }
    public TeamDetailsModel Team2Info { get; set; }
    public T Team1ShootingDetails { get; set; }
    public T Team2ShootingDetails { get; set; }
    public TeamIdDto HomeTeamId { get; set; }
    public CourtTypeDto CourtType { get; set; }

    public ShotReportModel(
        TeamGeneralInfoDtoV2 teamOne,
        TeamGeneralInfoDtoV2 teamTwo,
        PlayerInfoDtoV2[] teamOnePlayers,
        PlayerInfoDtoV2[] teamTwoPlayers,
        Shots shots,
        long[] team1PlayerIds,
        long[] team2PlayerIds,
        bool show2Pointers,
        bool show3Pointers,
        bool showMade,
        bool showMissed,
        bool showInternationalNames,
        CourtTypeDto courtType)
    {
        Team1Info = new TeamDetailsModel(teamOne, teamOnePlayers, team1PlayerIds, showInternationalNames);
        Team2Info = new TeamDetailsModel(teamTwo, teamTwoPlayers, team2PlayerIds, showInternationalNames);
        Show2Pointers = show2Pointers;
        Show3Pointers = show3Pointers;
        ShowMade = showMade;
        ShowMissed = showMissed;
        CourtType = courtType;

        // T must have a public constructor that takes one array built from the team's shots;
        // CreateInstance throws when no constructor matches.
        Team1ShootingDetails = Activator.CreateInstance(typeof(T), new object[] { shots.Team1Shots.ToArray() }) as T;
        Team2ShootingDetails = Activator.CreateInstance(typeof(T), new object[] { shots.Team2Shots.ToArray() }) as T;
    }
    
    /// <summary>
    /// Returns null when playerId is null or when no player in that team's list has that LiveStats
    /// id. Any teamId other than Team1 reads Team2.
    /// </summary>
    public string GetPlayerNumber(TeamIdDto teamId, long? playerId) =>
        (teamId == TeamIdDto.Team1 ? Team1Info : Team2Info).Players.FirstOrDefault(p => p.Id.LiveStatsId == playerId)?.ShirtNumber;
    
    public T GetTeamShootingDetails(TeamIdDto teamId) =>
        teamId == TeamIdDto.Team1 ? Team1ShootingDetails : Team2ShootingDetails;
    
    public TeamDetailsModel GetTeamDetails(TeamIdDto teamId) =>
        teamId == TeamIdDto.Team1 ? Team1Info : Team2Info;
    
    /// <summary>
    /// A court type without an image mapping throws ArgumentOutOfRangeException instead of falling
    /// back to a default image; GetShotAreasCourtImage below follows the same rule.
    /// </summary>
    public string GetShotChartCourtImage() => CourtType switch
    {
        CourtTypeDto.FibaDefault => CourtImages.FibaShotChartCourt,
        CourtTypeDto.AltavanDefault => CourtImages.AltavanDefaultShotChartCourt,
        CourtTypeDto.Altavan3PtLineExtended => CourtImages.Altavan3PtLineExtendedShotChartCourt,
        _ => throw new ArgumentOutOfRangeException()
    };

    public string GetShotAreasCourtImage() => CourtType switch
    {
        CourtTypeDto.FibaDefault => CourtImages.FibaShotAreasCourt,
        CourtTypeDto.AltavanDefault => CourtImages.AltavanDefaultShotAreasCourt,
        CourtTypeDto.Altavan3PtLineExtended => CourtImages.Altavan3PtLineExtendedShotAreasCourt,
        _ => throw new ArgumentOutOfRangeException()
    };
}

public class TeamDetailsModel
{
    public string Name { get; set; }
    public PlayerInfoDtoV2[] Players { get; set; }
    public long[] SelectedPlayerIds { get; }
    /// <summary>
    /// Only counts are compared: 10 active players and 10 selected ids give true, whichever ids
    /// they are.
    /// </summary>
    public bool AllPlayersSelected => Players.Count(p => p.IsActive) == SelectedPlayerIds.Length;
    /// <summary>
    /// Shirt numbers follow the order of Players, not of SelectedPlayerIds, giving for example "4,
    /// 7, 11"; ids with no matching player are skipped.
    /// </summary>
    public string SelectedPlayersAsString => string.Join(", ",
        Players.Where(p => SelectedPlayerIds.Contains(p.Id.LiveStatsId)).Select(p => p.ShirtNumber));
    
    public TeamDetailsModel(TeamGeneralInfoDtoV2 team, PlayerInfoDtoV2[] players, long[] selectedPlayerIds, bool showInternationalNames)
    {
        // The international name is used only when it is requested and non-empty; otherwise the
        // plain team name is used.
        Name = showInternationalNames ? (!string.IsNullOrEmpty(team.NameInternational) ? team.NameInternational : team.Name) : team.Name;
        Players = players;
        SelectedPlayerIds = selectedPlayerIds;
    }
}
