/*
 * Carries a deleted game action and a nullable NextActionId; the constructor takes the action
 * before the id, the reverse of GameActionAddedEventArgs.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameActionDeletedEventArgs : BaseEventArgs
{
    public IGameAction GameAction { get; }
    public Guid? NextActionId { get; }

    public GameActionDeletedEventArgs(
        BaseEventArgs baseEventArgs,
        IGameAction gameAction,
        Guid? nextActionId)
        : base(baseEventArgs)
    {
        GameAction = gameAction;
        NextActionId = nextActionId;
    }
}
