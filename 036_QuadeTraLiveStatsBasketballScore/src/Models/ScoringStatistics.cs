/*
 * Holds game-wide scoring counters and one TeamScoringStatistics per team, both built from the
 * same game rules. Setters are internal, so code in this assembly fills the values.
 * TryUpdateBiggestScoringRun keeps each team's largest run and the score and period time at which
 * it was recorded.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class ScoringStatistics
    {
        public TeamScoringStatistics Team1 { get; }
        public TeamScoringStatistics Team2 { get; }
        public int LeadChangesCount { get; internal set; }
        public int TimesTiedCount { get; internal set; }
        public TimeSpan TimeTied { get; internal set; }
        public TimeSpan TimeTiedRounded { get; internal set; }

        public ScoringStatistics(GameRulesInfoDto gameRules)
        {
            Team1 = new TeamScoringStatistics(TeamIdDto.Team1, gameRules);
            Team2 = new TeamScoringStatistics(TeamIdDto.Team2, gameRules);
        }

        internal void TryUpdateBiggestScoringRun(TeamIdDto teamId, int scoringRun, Score score, GameTime gameTime)
        {
            // Unspecified shots cannot be credited to a team, so they are ignored.
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }
            // Any value that is neither Unspecified nor Team1 is treated as Team2.
            var teamStats = teamId == TeamIdDto.Team1 ? Team1 : Team2;
            // Strict comparison: a later run of equal length keeps the earlier record.
            if (teamStats.BiggestRunPoints < scoringRun)
            {
                teamStats.BiggestRunPoints = scoringRun;
                // Copies the score, so later changes to the caller's running Score object do not
                // alter the stored one.
                teamStats.BiggestRunScore = new Score { Team1Score = score.Team1Score, Team2Score = score.Team2Score };
                teamStats.BiggestRunTime = gameTime.PeriodTime;
            }
        }
    }
}
