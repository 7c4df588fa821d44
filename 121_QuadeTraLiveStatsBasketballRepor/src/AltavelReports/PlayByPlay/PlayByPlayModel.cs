/*
 * Holds the data a play-by-play template renders: both team codes, the play-by-play itself and the
 * game type, all fixed at construction.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayByPlay;

public class PlayByPlayModel : ReportModelBase
{
    public string Team1Code { get; }

    public string Team2Code { get; }

    public Basketball.PlayByPlay.Model.PlayByPlay Data { get; }

    public GameTypeDto GameType { get; }

    /// <summary>
    /// The arguments are stored as given, with no checks for null.
    /// </summary>
    public PlayByPlayModel(string team1Code, string team2Code, Basketball.PlayByPlay.Model.PlayByPlay data, GameTypeDto gameType)
    {
        Team1Code = team1Code;
        Team2Code = team2Code;
        Data = data;
        GameType = gameType;
    }
}
