/*
 * Collects match-wide scoring figures: statistics for both teams plus lead-change and tie counts.
 * TryUpdateBiggestScoringRun records a team's run only when it beats that team's previous best,
 * and it stores a copy of the score at that moment.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class ScoringStatistics
    {
        public TeamScoringStatistics Team1 { get; }

        public TeamScoringStatistics Team2 { get; }

        public int LeadChangesCount { get; internal set; }

        public int TimesTiedCount { get; internal set; }

        public ScoringStatistics()
        {
            this.Team1 = new TeamScoringStatistics(TeamIdDto.Team1);
            this.Team2 = new TeamScoringStatistics(TeamIdDto.Team2);
        }

        /// <summary>
        /// The test is strict, so an equal run keeps the earlier snapshot. Example: with a best of
        /// 8, a run of 8 changes nothing, while a run of 10 replaces it.
        /// </summary>
        internal void TryUpdateBiggestScoringRun(TeamIdDto teamId, int scoringRun, Score score)
        {
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }

            // Any team other than Team1 updates Team2.
            TeamScoringStatistics teamStatistics = teamId == TeamIdDto.Team1 ? this.Team1 : this.Team2;
            if (teamStatistics.BiggestRunPoints < scoringRun)
            {
                teamStatistics.BiggestRunPoints = scoringRun;
                // Copies the two totals into a new Score, so later changes to the caller's running
                // score leave this snapshot unchanged.
                teamStatistics.BiggestRunScore = new Score
                {
                    Team1Score = score.Team1Score,
                    Team2Score = score.Team2Score
                };
            }
        }
    }
}
