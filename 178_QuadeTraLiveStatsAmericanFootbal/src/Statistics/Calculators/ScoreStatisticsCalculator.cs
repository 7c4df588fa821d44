using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    internal class ScoreStatisticsCalculator
    {
        /// <summary>
        /// Returns null when no action is scoring, when that action has no team, or when both sides
        /// of its delta are zero.
        /// </summary>
        public ScoreStatistics Calculate(Play play, GameAction[] playActions)
        {
            // Only the last scoring action in the play counts, so an earlier score in the same
            // play is ignored.
            var scoringAction = playActions.LastOrDefault(x => x is IScoringAction);

            if (!(scoringAction is IActionWithTeam actionWithTeam)) return null;

            var scoringTeam = actionWithTeam.GetTeam();
            // Actions without a player get the same placeholder PlayerOrTeam(null, true) that the
            // rush calculator uses.
            var player = scoringAction is IActionWithPlayer actionWithPlayer
                ? actionWithPlayer.PlayerOrTeam
                : new PlayerOrTeam(null, true);

            // Only the scoring team's share of the delta is kept. For example, a delta of (0, 6)
            // credited to TeamTwo gives ScoreDelta 6. Any team other than TeamOne reads
            // TeamTwoScore.
            return scoringTeam.HasValue && scoringAction is IScoringAction scoringActionWithDelta &&
                   (scoringActionWithDelta.ScoreDelta.TeamOneScore != 0 || scoringActionWithDelta.ScoreDelta.TeamTwoScore != 0)
                ? new ScoreStatistics(scoringTeam.Value, player)
                {
                    ScoreDelta = scoringTeam == TeamId.TeamOne
                        ? scoringActionWithDelta.ScoreDelta.TeamOneScore
                        : scoringActionWithDelta.ScoreDelta.TeamTwoScore,
                    ScoringType = GetScoringType(
                        play,
                        playActions,
                        scoringAction.Type,
                        scoringTeam.Value)
                }
                : null;
        }

        /// <summary>
        /// Maps the scoring action's type, the play type and the scoring side to a category. Any
        /// other action type returns null, yet a ScoreStatistics record is still built with a null
        /// ScoringType.
        /// </summary>
        private static ScoringType? GetScoringType(
            Play play,
            GameAction[] playActions,
            ActionType scoringActionType,
            TeamId scoringTeamId)
        {
            if (scoringActionType == ActionType.Touchdown)
            {
                // On a try, more than one Return action means a return score. Otherwise, if the
                // play's own team scores, the result is a pass conversion when any Pass action
                // exists and a rush conversion when none does. If the other team scores, it is a
                // kick return only when the first field goal action was blocked, and a fumble or
                // interception return otherwise.
                if (play.PlayType == PlayType.Try)
                    return playActions.Count(x => x.Type == ActionType.Return) > 1
                        ? ScoringType.PatReturnFumbleInterception
                        : play.TeamId == scoringTeamId
                            ? playActions.Any(x => x.Type == ActionType.Pass) ? ScoringType.PatPassReception : ScoringType.PatRush
                            : playActions.FirstOrDefault(x => x.Type == ActionType.FieldGoal) is FieldGoalAction fieldGoalAction &&
                             fieldGoalAction.Result == FieldGoalResult.Blocked
                                ? ScoringType.PatReturnKick
                                : ScoringType.PatReturnFumbleInterception;

                return ScoringType.Touchdown;
            }

            // A field goal made on a try counts as an extra point kick.
            if (scoringActionType == ActionType.FieldGoal)
                return play.PlayType == PlayType.Try
                    ? ScoringType.ExtraPointKick
                    : ScoringType.FieldGoal;

            if (scoringActionType == ActionType.Safety)
                return ScoringType.Safety;

            return null;
        }
    }
}
