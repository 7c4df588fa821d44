/*
 * Carries a batch of game actions in one notification, keeping the array reference the raiser
 * passes.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameActionsUpdatedEventArgs : BaseEventArgs
{
    public IGameAction[] GameActions { get; }

    public GameActionsUpdatedEventArgs(
        BaseEventArgs baseEventArgs,
        IGameAction[] gameActions)
        : base(baseEventArgs)
    {
        GameActions = gameActions;
    }
}
