/*
 * Records one finished gameset as its number, both final scores and the winning team, as kept in
 * the scoreboard's ended-gameset list.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models
{

    [DataContract]
    public class GamesetScoreResult
    {
        public int GamesetNumber { get; set; }
        public int TeamOneScore { get; set; }
        public int TeamTwoScore { get; set; }
        public TeamId WinnerTeamId { get; set; }

        /// <summary>
        /// The winner is stored as given, not derived from the scores; the service also records
        /// forfeited sets as 0-0 with an explicit winner.
        /// </summary>
        public GamesetScoreResult(int gameset, int teamOneScore, int teamTwoScore, TeamId winner)
        {
            GamesetNumber = gameset;
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
            WinnerTeamId = winner;
        }
    }
}
