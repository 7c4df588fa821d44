/*
 * Final score of one finished set: the set number, each team's points and the winning team,
 * serialized under camelCase names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class GamesetScoreResult
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "teamOneScore")]
    public int TeamOneScore { get; set; }

    [DataMember(Name = "teamTwoScore")]
    public int TeamTwoScore { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    /// <summary>
    /// Stores the four arguments as given; nothing here checks that the winner holds the higher
    /// score.
    /// </summary>
    public GamesetScoreResult(int gamesetNumber, int teamOneScore, int teamTwoScore, TeamId winnerTeamId)
    {
        GamesetNumber = gamesetNumber;
        TeamOneScore = teamOneScore;
        TeamTwoScore = teamTwoScore;
        WinnerTeamId = winnerTeamId;
    }
}
