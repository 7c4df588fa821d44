/*
 * Calculator in which a tie never counts as a lead change: the lead changes only when the other
 * team goes ahead. The replay starts from the score built up by the shots before the range.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    public class TieNotAsALeadChangeCalculator : ScoringStatisticsCalculatorBase
    {
        internal override Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules)
        {
            return GetScoreBeforeRange(gameActions, timeRange, gameRules);
        }

        /// <summary>
        /// True only when someone leads, that leader differs from the previous leader, and both
        /// teams have scored. Example: Team1 led, then 10-11 gives true; 0-2 gives false because
        /// Team1 has no points.
        /// </summary>
        protected override bool IsLeadChanged(TeamIdDto leadingTeam, Score score)
        {
            var currentLeader = GetLeadingTeamByScore(score);
            return currentLeader != TeamIdDto.Unspecified
                   && currentLeader != leadingTeam
                   && score.Team1Score != 0
                   && score.Team2Score != 0;
        }

        private Score GetScoreBeforeRange(IEnumerable<GameAction> gameActions, MatchTimeRange range, GameRulesInfoDto gameRules)
        {
            var result = new Score();
            // A missing range start, or a start equal to the match start, means no shots came
            // before it, so the score is 0-0.
            if (range == null || range.From == null || range.From.CalculateMatchTime(gameRules) == GameTime.GetMatchStartTime(gameRules).MatchTime)
            {
                return result;
            }

            // Replays every shot from a PeriodTime in period 1 up to and including range.From.
            var beforeRange = new MatchTimeRange {From = new PeriodTime(1, false, gameRules.PeriodLength), To = range.From};
            var shots = ShotsFilterer.FilterShots(gameActions, beforeRange, gameRules);

            foreach (var shot in shots)
            {
                shot.Apply(result);
            }

            return result;
        }
    }
}
