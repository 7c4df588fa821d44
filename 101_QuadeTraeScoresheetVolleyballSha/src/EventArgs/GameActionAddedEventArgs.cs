/*
 * Reports an action appended to the log; AfterId is the id of the action before it, null when the
 * log was empty.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameActionAddedEventArgs : BaseEventArgs
{
    public IGameAction GameAction { get; }
    public Guid? AfterId { get; }

    public GameActionAddedEventArgs(BaseEventArgs baseEventArgs, Guid? afterId, IGameAction gameAction)
        : base(baseEventArgs)
    {
        GameAction = gameAction;
        AfterId = afterId;
    }
}
