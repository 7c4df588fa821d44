/*
 * Match totals: the current gameset score, substitution and challenge counts per team, and the
 * list of ended gamesets. The sets-won counts are recounted from that list on every read.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models
{

    public class Scoreboard
    {
        public int TeamOneSubstitutionCount { get; set; }
        public int TeamTwoSubstitutionCount { get; set; }
        public int TeamOneChallengeCount { get; set; }
        public int TeamTwoChallengeCount { get; set; }

        public Score Score { get; set; }

        public List<GamesetScoreResult> EndedGamesets { get; set; }

        public int TeamOneGamesetsWon => EndedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamOne);
        public int TeamTwoGamesetsWon => EndedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamTwo);

        /// <summary>
        /// Starts at 0-0 with no ended gamesets, so both won counts read zero.
        /// </summary>
        public Scoreboard()
        {
            Score = Score.Zero;
            EndedGamesets = new List<GamesetScoreResult>();
        }
    }
}
