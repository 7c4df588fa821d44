/*
 * Keeps each fixture's stored court states in step with its action log. When an action is added,
 * updated or deleted, the handlers recompute the court states that follow it and raise one event
 * that lists the actions whose state changed.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;

public class CourtStateService
{
    private readonly ISharedActionAggregator _sharedActionAggregator;

    public CourtStateService(SharedActionAggregator sharedActionAggregator)
    {
        _sharedActionAggregator = sharedActionAggregator;
        // The constructor subscribes, so the recalculation runs as soon as the aggregator raises
        // these events.
        _sharedActionAggregator.GameActionsEvents.ActionAddedAfter += HandleActionAddedAfter;
        _sharedActionAggregator.GameActionsEvents.ActionUpdated += HandleActionUpdated;
        _sharedActionAggregator.GameActionsEvents.ActionDeleted += HandleActionDeleted;
    }

    private void HandleActionAddedAfter(
        object sender,
        GameActionAddedEventArgs eventArgs)
    {
        UpdateSubsequentCourtStates(eventArgs, nextActionId: eventArgs.GameAction.Id);
    }

    private void HandleActionUpdated(
        object sender,
        GameActionUpdatedEventArgs eventArgs)
    {
        UpdateSubsequentCourtStates(eventArgs, nextActionId: eventArgs.GameAction.Id);
    }

    private void HandleActionDeleted(
        object sender,
        GameActionDeletedEventArgs eventArgs)
    {
        // After a deletion, the action that followed the removed one is included, since its own
        // state depended on the removed action.
        UpdateSubsequentCourtStates(eventArgs, eventArgs.NextActionId, true);
    }

    private void UpdateSubsequentCourtStates(
        BaseEventArgs eventArgs,
        Guid? nextActionId,
        bool inclusive = false)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId)!;
        // With no next id, or when that id is the last action and the range is not inclusive,
        // there are no later states to recompute and no event is raised.
        if (nextActionId is not null && (sharedValue.ActionLog.Actions.Last?.Id != nextActionId || inclusive))
        {
            var changed = sharedValue.CourtState.UpdateSubsequentCourtStatesAndReturnChanged(nextActionId.Value, inclusive);
            _sharedActionAggregator.GameActionsEvents.RaiseGameActionsUpdated(eventArgs, changed.ToArray());
        }
    }
}
