/*
 * Score helpers for scoring actions: each action credits the opponent of its GoalForTeam, and Sum
 * folds those credits into one Stats.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public static class ActionExtensions
    {
        public static TeamId PointForTeam(this ScoringAction scoringAction)
        {
            return scoringAction.GoalForTeam.Opponent();
        }

        public static Stats Sum(this IEnumerable<ScoringAction> scoringActions)
        {
            // Starts from Stats.Zero, so an empty sequence yields Stats.Zero.
            return scoringActions.Aggregate(Stats.Zero, (current, scoringAction) =>
                current.AddToTeam(scoringAction.PointForTeam()));
        }
    }
}
