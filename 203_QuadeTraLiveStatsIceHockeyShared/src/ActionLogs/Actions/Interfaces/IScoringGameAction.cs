/*
 * A shooting action that also carries its score change, whether that score is confirmed and
 * whether it is a goal.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IScoringGameAction : IShootingGameAction, IGameAction, IIdentifiable<System.Guid>
    {
        Score ScoreDelta { get; }
        bool IsScoreConfirmed { get; }
        bool IsGoal { get; }
    }
}
