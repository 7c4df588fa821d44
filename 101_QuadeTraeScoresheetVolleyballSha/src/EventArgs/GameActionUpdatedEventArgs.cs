/*
 * Carries one game action after an in-place change; ChallengeEventHandler raises it with the
 * action returned by UpdateGameAction.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameActionUpdatedEventArgs : BaseEventArgs
{
    public IGameAction GameAction { get; }

    public GameActionUpdatedEventArgs(
        BaseEventArgs baseEventArgs,
        IGameAction gameAction)
        : base(baseEventArgs)
    {
        GameAction = gameAction;
    }
}
