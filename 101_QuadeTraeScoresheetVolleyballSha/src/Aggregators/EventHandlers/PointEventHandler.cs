/*
 * Keeps a fixture's shared action log in step with point events. Each handler fetches the
 * fixture's shared value through the aggregator and changes a point held under a parent game
 * action. It then raises a game-action-updated notification that carries the log's rebootstrapping
 * flag. Added and inserted points become a new PointAction on the parent, while edits change the
 * winner of an existing point. Reversals and challenge winner changes are added to, or removed
 * from, the point's ModifiedByActions, keyed by the id of the action that caused them. Events
 * whose point or parent id cannot be found change nothing and raise nothing.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public sealed class PointEventHandler : IEventHandler
{
    private readonly SharedActionAggregator _aggregator;

    public PointEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    /// <summary>
    /// Handlers receive nothing until this has run, because it ties every point event type to this
    /// instance through the aggregator's dispatcher.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<PointAddedEvent>(this, HandleEvent);
        dispatcher.Register<PointInsertedEvent>(this, HandleEvent);
        dispatcher.Register<PointEditedEvent>(this, HandleEvent);

        dispatcher.Register<PointReversedByActionEvent>(this, HandleEvent);
        dispatcher.Register<PointReverseDeletedEvent>(this, HandleEvent);

        dispatcher.Register<PointWinnerChangedByChallengeEvent>(this, HandleEvent);
        dispatcher.Register<PointWinnerChangedByChallengeDeletedEvent>(this, HandleEvent);
    }

    private void HandleEvent(PointAddedEvent @event)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);
        // The rally id wins when both are set. For example, if RallyId is null and
        // CreatedByActionId is set, the point attaches to the creating action instead; if both are
        // null, the event is dropped.
        var actionToUpdate = @event.RallyId ?? @event.CreatedByActionId;

        if (actionToUpdate.HasValue)
        {
            // UpdateGameAction finds the parent as an IScoreChangingGameAction, applies the lambda
            // to it and returns the action that is reported below. The new point takes its set
            // number from that parent.
            var gameAction = value.ActionLog.UpdateGameAction<IScoreChangingGameAction>(actionToUpdate.Value, x =>
            {
                var pointAction = new PointAction(@event.AggregateId, @event.UtcEventTime, x.GamesetNumber, @event.RallyId)
                {
                    WinnerTeamId = @event.WinnerTeamId,
                    CreatedByActionId = @event.CreatedByActionId
                };

                // Assigning the point replaces any point the parent already held.
                x.Point = pointAction;
                pointAction.UpdateModifiedBy(value);
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);
        }
    }

    private void HandleEvent(PointInsertedEvent @event)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);
        var actionToUpdate = @event.RallyId ?? @event.CreatedByActionId;

        if (actionToUpdate.HasValue)
        {
            var gameAction = value.ActionLog.UpdateGameAction<IScoreChangingGameAction>(actionToUpdate.Value, x =>
            {
                // Built the same way as an added point, except that an inserted point is confirmed
                // from the start.
                var pointAction = new PointAction(@event.AggregateId, @event.UtcEventTime, x.GamesetNumber, @event.RallyId)
                {
                    WinnerTeamId = @event.WinnerTeamId,
                    CreatedByActionId = @event.CreatedByActionId,
                    IsConfirmed = true
                };

                x.Point = pointAction;
                pointAction.UpdateModifiedBy(value);
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);
        }
    }

    private void HandleEvent(PointEditedEvent @event)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);

        // An edit for a point the log does not hold is dropped without a notification.
        if (!value.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            return;
        }

        if (point.ParentActionId.HasValue)
        {
            // The lambda ignores its argument and changes the point found above. The parent is
            // still routed through UpdateGameAction so that it can be returned and reported.
            var gameAction = value.ActionLog.UpdateGameAction<IScoreChangingGameAction>(point.ParentActionId.Value, _ =>
            {
                point.WinnerTeamId = @event.WinnerTeamId;
            });

            // The point's modified-by stamp is refreshed after the winner has changed and before
            // the update is announced.
            point.UpdateModifiedBy(value);
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);
        }
    }

    private void HandleEvent(PointReversedByActionEvent @event)
    {
        ModifyByAction(@event, @event.CausedByActionId, Domain.Shared.GameActions.Point.PointModification.Reversed);
    }

    private void HandleEvent(PointReverseDeletedEvent @event)
    {
        DeleteModification(@event, @event.CausedByActionId);
    }

    private void HandleEvent(PointWinnerChangedByChallengeEvent @event)
    {
        ModifyByAction(@event, @event.ChallengeId, @event.Winner.ToPointModification());
    }

    private void HandleEvent(PointWinnerChangedByChallengeDeletedEvent @event)
    {
        DeleteModification(@event, @event.ChallengeId);
    }

    /// <summary>
    /// Used by both the reversal and the challenge handlers. It records the modification under the
    /// id of the causing action, so that DeleteModification can remove it later with the same id.
    /// </summary>
    private void ModifyByAction(VolleyballEvent @event, Guid modifiedByActionId, Domain.Shared.GameActions.Point.PointModification modification)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);
        if (!value.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            return;
        }

        // Only points attached to a rally are modified. A point whose parent is known only through
        // CreatedByActionId is left unchanged here.
        if (point.RallyId.HasValue)
        {
            var gameAction = value.ActionLog.UpdateGameAction<RallyAction>(point.RallyId.Value, _ =>
            {
                point.ModifiedByActions.Add(modifiedByActionId, modification);
            });

            point.UpdateModifiedBy(value);
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);
        }
    }

    /// <summary>
    /// Reverses ModifyByAction by removing the entry stored under the causing action's id. The
    /// rally update, stamp and notification follow the same order.
    /// </summary>
    private void DeleteModification(VolleyballEvent @event, Guid modifiedByActionId)
    {
        var value = _aggregator.GetSharedValue(@event.FixtureId);
        if (!value.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            return;
        }

        if (point.RallyId.HasValue)
        {
            var gameAction = value.ActionLog.UpdateGameAction<RallyAction>(point.RallyId.Value, _ =>
            {
                point.ModifiedByActions.Remove(modifiedByActionId);
            });

            point.UpdateModifiedBy(value);
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);
        }
    }
}
