/*
 * Mirrors protest events into the fixture's shared action log. An added event builds a
 * ProtestAction that links the protested action to the calling team and hands it to the
 * aggregator. Caller, outcome and edit events look up that action by the event's aggregate id,
 * change its fields and raise a game-action-updated notification. They fetch the log through
 * GetOrCreateActionLogValue, not GetSharedValue.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class ProtestEventHandler : IEventHandler
{
    private readonly SharedActionAggregator _aggregator;

    public ProtestEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<ProtestAddedEvent>(this, HandleEvent);
        dispatcher.Register<ProtestCallerSetEvent>(this, HandleEvent);
        dispatcher.Register<ProtestOutcomeSetEvent>(this, HandleEvent);
        dispatcher.Register<ProtestEditedEvent>(this, HandleEvent);
    }

    private void HandleEvent(ProtestAddedEvent @event)
    {
        // The protest's own aggregate id becomes the action id, which is why the later handlers
        // can find it by @event.AggregateId.
        var gameAction = new ProtestAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.ProtestedActionId, @event.ProtestCallerTeamId);

        _aggregator.AddGameAction(@event, gameAction);
    }

    private void HandleEvent(ProtestCallerSetEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Only the calling team changes; the outcome and the flag keep their current values.
        var action = sharedValue.ActionLog.UpdateGameAction<ProtestAction>(@event.AggregateId, ua =>
        {
            ua.ProtestCallerTeamId = @event.ProtestCallerTeamId;
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ProtestOutcomeSetEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = sharedValue.ActionLog.UpdateGameAction<ProtestAction>(@event.AggregateId, ua =>
        {
            ua.ProtestOutcome = @event.ProtestOutcome;
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ProtestEditedEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // An edit overwrites the caller and the outcome together from the event's protest snapshot
        // and also sets the user flag.
        var action = sharedValue.ActionLog.UpdateGameAction<ProtestAction>(@event.AggregateId, ua =>
        {
            ua.ProtestCallerTeamId = @event.Protest.ProtestCallerTeamId;
            ua.ProtestOutcome = @event.Protest.ProtestOutcome;
            ua.IsUserFlagged = @event.IsUserFlagged;
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
    }
}
