/*
 * Events for adding, updating, bulk-updating and deleting logged game actions. Each raise method
 * takes the triggering event and rebootstrapping flag, except the bulk one, which takes ready-made
 * event args with the whole array.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IGameActionEvents
{
    event EventHandler<GameActionAddedEventArgs> ActionAddedAfter;
    event EventHandler<GameActionUpdatedEventArgs> ActionUpdated;
    event EventHandler<GameActionsUpdatedEventArgs> ActionsUpdated;
    event EventHandler<GameActionDeletedEventArgs> ActionDeleted;

    /// <summary>
    /// afterId places the new action after an existing one and is nullable.
    /// </summary>
    void RaiseGameActionAddedAfter(VolleyballEvent @event, bool isRebootstrapping, Guid? afterId, IGameAction gameAction);
    void RaiseGameActionUpdated(VolleyballEvent @event, bool isRebootstrapping, IGameAction gameAction);
    void RaiseGameActionsUpdated(BaseEventArgs eventArgs, IGameAction[] gameActions);
    void RaiseGameActionDeleted(VolleyballEvent @event, bool isRebootstrapping, IGameAction gameAction, Guid? nextActionId);
}
