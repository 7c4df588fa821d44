/*
 * Keeps a scoring statistics calculator whose calculations always start from an empty score,
 * whatever actions, time range or rules are passed in. A lead change is reported only when the
 * score names a leader that differs from the current one.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    public class FibaLegacyScoringStatsCalculator : ScoringStatisticsCalculatorBase
    {
        internal override Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules)
        {
            return new Score();
        }

        protected override bool IsLeadChanged(TeamIdDto leadingTeam, Score score)
        {
            var scoreLeadingTeam = GetLeadingTeamByScore(score);
            // The lead counts as changed only when the score's leader is not the enum's zero value
            // and differs from the current leading team.
            return scoreLeadingTeam != 0 && scoreLeadingTeam != leadingTeam;
        }
    }
}
