/*
 * Keeps each fixture's action log in step with game-action events and republishes every change
 * through four .NET events. Each registered handler fetches the fixture's shared value from the
 * aggregator, changes the action log, then raises an update or delete event. Confirmation and
 * deletion also run type-specific follow-ups through the sanction, medical assistance and count
 * recalculation services. The constructor installs this instance as the aggregator's
 * GameActionsEvents, so handlers calling through that property reach the Raise methods here. No
 * handler runs until RegisterEvents has registered it with the dispatcher.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class GameActionEventHandler : IEventHandler, IGameActionEvents
{
    /// <summary>
    /// Owns the dispatcher and the per-fixture shared values holding the action logs; every handler
    /// reads and writes the log through it.
    /// </summary>
    private readonly SharedActionAggregator _aggregator;
    private readonly CountRecalculationService _countRecalculationService;
    private readonly MedicalAssistanceService _medicalAssistanceService;
    private readonly SanctionService _sanctionService;

    public event EventHandler<GameActionAddedEventArgs>? ActionAddedAfter;

    public event EventHandler<GameActionUpdatedEventArgs>? ActionUpdated;

    public event EventHandler<GameActionsUpdatedEventArgs>? ActionsUpdated;

    public event EventHandler<GameActionDeletedEventArgs>? ActionDeleted;

    public GameActionEventHandler(SharedActionAggregator aggregator,
        CountRecalculationService countRecalculationService,
        SanctionService sanctionService,
        MedicalAssistanceService medicalAssistanceService)
    {
        _aggregator = aggregator;
        _countRecalculationService = countRecalculationService;
        _sanctionService = sanctionService;
        _medicalAssistanceService = medicalAssistanceService;
        // Links the aggregator back to this handler, so calls to _aggregator.GameActionsEvents
        // resolve here unless the property is later reassigned.
        _aggregator.GameActionsEvents = this;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        // The same object is passed as the subscriber for all five types, and each type is routed
        // to its own HandleEvent overload.
        dispatcher.Register<UserFlaggedActionEvent>(this, HandleEvent);
        dispatcher.Register<GameActionCancelledAndDeletedEvent>(this, HandleEvent);
        dispatcher.Register<GameActionConfirmedEvent>(this, HandleEvent);
        dispatcher.Register<ActionEnabledEvent>(this, HandleEvent);
        dispatcher.Register<ActionDisabledEvent>(this, HandleEvent);
    }

    /// <summary>
    /// afterId is passed to subscribers as given, so they can place the new action after that one;
    /// null is forwarded unchanged.
    /// </summary>
    public void RaiseGameActionAddedAfter(
        VolleyballEvent @event,
        bool isRebootstrapping,
        Guid? afterId,
        IGameAction gameAction)
    {
        var eventArgs = new GameActionAddedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
            afterId,
            gameAction);
        ActionAddedAfter?.Invoke(this, eventArgs);
    }

    public void RaiseGameActionUpdated(
       VolleyballEvent @event,
       bool isRebootstrapping,
       IGameAction gameAction)
    {
        var eventArgs = new GameActionUpdatedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
            gameAction);
        ActionUpdated?.Invoke(this, eventArgs);
    }

    public void RaiseGameActionsUpdated(
        BaseEventArgs eventArgs,
        IGameAction[] gameActions)
    {
        // An empty batch raises nothing, so subscribers never receive an ActionsUpdated with zero
        // actions.
        if (!gameActions.Any())
        {
            return;
        }

        var gameActionsUpdated = new GameActionsUpdatedEventArgs(eventArgs, gameActions);
        ActionsUpdated?.Invoke(this, gameActionsUpdated);
    }

    /// <summary>
    /// nextActionId is null when the deleted action had no following action in the log.
    /// </summary>
    public void RaiseGameActionDeleted(
        VolleyballEvent @event,
        bool isRebootstrapping,
        IGameAction gameAction,
        Guid? nextActionId)
    {
        var eventArgs = new GameActionDeletedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
            gameAction,
            nextActionId);
        ActionDeleted?.Invoke(this, eventArgs);
    }

    private void HandleEvent(GameActionCancelledAndDeletedEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The id is matched first against actions inside a rally, then against points, and only
        // then against top-level actions; this order decides which deletion path runs.
        if (sharedValue.ActionLog.TryGetRallyAction<IRallyAction>(@event.AggregateId, out var rallyActionToDelete))
        {
            // Removing a rally action leaves the action that held it in place, so the action
            // returned through the out parameter is reported as updated rather than deleted.
            sharedValue.ActionLog.DeleteRallyAction(rallyActionToDelete, out var rallyAction);
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, rallyAction);
            return;
        }

        // A point with no parent falls through to the top-level deletion path below, with the same
        // id.
        if (sharedValue.ActionLog.TryGetPointById(@event.AggregateId, out var point)
            && point.ParentActionId != null)
        {
            var pointAction = sharedValue.ActionLog.DeletePointActionFromRally(point, point.ParentActionId.Value);
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, pointAction);
            return;
        }

        var deletedAction = sharedValue.GetGameAction<GameAction>(@event.AggregateId);
        // The next action must be read before DeleteAction, because afterwards the deleted id can
        // no longer be located in the log to find its successor.
        var nextAction = sharedValue.ActionLog.GetNextGameAction(deletedAction.Id);
        sharedValue.ActionLog.DeleteAction(deletedAction.Id);

        // Subscribers get the delete event before the services recalculate counts and sanctions,
        // so any events those services raise arrive after it.
        RaiseGameActionDeleted(@event, sharedValue.IsRebootstrapping, deletedAction, nextAction?.Id);
        HandleActionDeleted(@event, deletedAction);
    }

    private void HandleEvent(GameActionConfirmedEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // A point with a parent is marked confirmed and its parent is reported as updated; a point
        // without a parent continues to the general confirmation below with the same id.
        if (sharedValue.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            point.IsConfirmed = true;
            if (point.ParentActionId != null)
            {
                var gameAction = sharedValue.ActionLog.GetGameAction<IScoreChangingGameAction>(point.ParentActionId.Value);
                _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, gameAction);
                return;
            }
        }

        // Every confirmable action gets IsConfirmed set; action types not listed in the switch get
        // no follow-up and only the update event.
        var confirmedAction = sharedValue.ActionLog.UpdateGameAction<IConfirmableGameAction>(@event.AggregateId, x => { x.IsConfirmed = true; });

        switch (confirmedAction)
        {
            case TimeoutAction:
                AfterTimeoutActionConfirm(@event, sharedValue);
                break;
            case SanctionAction sanction:
                AfterSanctionActionConfirm(@event, sanction);
                break;
            case MedicalTimeoutAction:
                AfterMedicalTimeoutActionConfirm(@event, sharedValue);
                break;
            case RecoveryInterruptionAction recoveryInterruption:
                AfterRecoveryInterruptionActionConfirm(@event, sharedValue, recoveryInterruption);
                break;
            case ProtestAction:
                AfterProtestActionConfirm(@event, sharedValue);
                break;
            case ChallengeAction challenge:
                AfterChallengeActionConfirm(@event, sharedValue, challenge);
                break;
        }

        // Raised after the follow-ups so subscribers see the durations, end times and serving team
        // that they write.
        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, confirmedAction);
    }

    private void AfterProtestActionConfirm(GameActionConfirmedEvent @event, SharedActionValue sharedValue)
    {
        sharedValue.ActionLog.UpdateGameAction<ProtestAction>(@event.AggregateId, protestAction =>
        {
            // Duration is the confirm event time minus the action time, e.g. started 10:00:00 and
            // confirmed 10:00:45 gives 45 seconds.
            protestAction.Duration = @event.UtcEventTime - protestAction.Time;
        });
    }

    private void AfterMedicalTimeoutActionConfirm(GameActionConfirmedEvent @event, SharedActionValue sharedValue)
    {
        sharedValue.ActionLog.UpdateGameAction<MedicalTimeoutAction>(@event.AggregateId, medicalAssistanceAction =>
        {
            medicalAssistanceAction.Duration = @event.UtcEventTime - medicalAssistanceAction.Time;
            medicalAssistanceAction.EndTime = @event.UtcEventTime;
            // Serving team is resolved at confirmation from the actions that precede this one in
            // the log.
            medicalAssistanceAction.Serving = GetServingTeam(sharedValue, medicalAssistanceAction);
        });
    }

    private void AfterRecoveryInterruptionActionConfirm(GameActionConfirmedEvent @event, SharedActionValue sharedValue, RecoveryInterruptionAction recoveryInterruption)
    {
        // The player reason is updated before the serving team is written onto the same instance.
        _medicalAssistanceService.UpdatePlayerReasonInRecoveryInterruption(@event, recoveryInterruption);
        recoveryInterruption.Serving = GetServingTeam(sharedValue, recoveryInterruption);
    }

    /// <summary>
    /// Walks the log backwards from the given action; the first score-changing action whose Point
    /// is set returns its AwardedTo, a coin toss with a serving team returns that team, and null
    /// means neither was found.
    /// </summary>
    private TeamId? GetServingTeam(SharedActionValue sharedValue, MedicalAssistanceAction action)
    {
        foreach (var gameAction in sharedValue.ActionLog.Actions.ReverseEnumerateFrom(action.Id))
        {
            if (gameAction is IScoreChangingGameAction { Point.AwardedTo: var awardedTo })
            {
                return awardedTo;
            }

            // A coin toss without a serving team does not end the search; the walk continues to
            // earlier actions.
            if (gameAction is CoinTossAction { ServingTeamId: not null } coinToss)
            {
                return coinToss.ServingTeamId.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// A confirmed sanction also triggers a substitution count recalculation for the sanction's
    /// set.
    /// </summary>
    private void AfterSanctionActionConfirm(GameActionConfirmedEvent @event, SanctionAction sanction)
    {
        _sanctionService.UpdateSanctionsAndRaise(@event, sanction);
        _countRecalculationService.RecalculateSubstitutionCount(@event, sanction.GamesetNumber);
    }

    private void AfterTimeoutActionConfirm(GameActionConfirmedEvent @event, SharedActionValue sharedValue)
    {
        sharedValue.ActionLog.UpdateGameAction<TimeoutAction>(@event.AggregateId, timeoutAction =>
        {
            // Only the confirm time is stored; unlike protests and challenges, no duration is
            // computed for timeouts.
            timeoutAction.ConfirmTime = @event.UtcEventTime;
        });
    }

    private void AfterChallengeActionConfirm(GameActionConfirmedEvent @event, SharedActionValue sharedValue, ChallengeAction challenge)
    {
        sharedValue.ActionLog.UpdateGameAction<ChallengeAction>(@event.AggregateId, action =>
        {
            action.Duration = @event.UtcEventTime - action.Time;
        });
        // Challenge counts are recalculated only for the set recorded on the challenge.
        _countRecalculationService.RecalculateChallengeCount(@event, challenge.GamesetNumber);
    }

    [ExcludeFromCodeCoverage]
    private void HandleEvent(UserFlaggedActionEvent @event)
    {
        var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Sets the flag to the event's value, so the same event handles both flagging and
        // unflagging.
        var updatedGameAction = sharedValue.ActionLog.UpdateGameAction<GameAction>(@event.AggregateId, action =>
        {
            action.IsUserFlagged = @event.IsUserFlagged;
        });
        RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, updatedGameAction);
    }

    /// <summary>
    /// Runs the side effects of a deletion according to action.Type; the casts assume the runtime
    /// type matches that type, otherwise an InvalidCastException is thrown. Types not listed need
    /// no follow-up.
    /// </summary>
    private void HandleActionDeleted(VolleyballEvent @event, GameAction action)
    {
        switch (action.Type)
        {
            case ActionType.Substitution:
                _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
                // Substitutions and sanctions are both treated as player-recoverable actions, so
                // deleting either updates the medical assistance state.
                _medicalAssistanceService.UpdatePlayerRecoverableActionDeleted(@event, (IPlayerRecoverableAction)action);
                break;
            case ActionType.Sanction:
                _sanctionService.UpdateWhenSanctionDeleted(@event, (SanctionAction)action);
                _medicalAssistanceService.UpdatePlayerRecoverableActionDeleted(@event, (IPlayerRecoverableAction)action);
                _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
                break;
            case ActionType.MedicalAssistance:
                var medicalAction = (MedicalAssistanceAction)action;
                // Only a medical timeout also affects substitution counts; any other medical
                // assistance type gets no follow-up.
                switch (medicalAction.MedicalAssistanceType)
                {
                    case MedicalAssistanceType.MedicalTimeout:
                        _medicalAssistanceService.UpdateDeleted(@event, (MedicalTimeoutAction)action);
                        _countRecalculationService.RecalculateSubstitutionCount(@event, medicalAction.GamesetNumber);
                        break;
                    case MedicalAssistanceType.RecoveryInterruption:
                        _medicalAssistanceService.UpdateDeleted(@event, (RecoveryInterruptionAction)medicalAction);
                        break;
                }

                break;
            case ActionType.Injury:
                _medicalAssistanceService.UpdatePlayerRecoverableActionDeleted(@event, (IPlayerRecoverableAction)action);
                _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
                break;
            case ActionType.Challenge:
                _countRecalculationService.RecalculateChallengeCount(@event, action.GamesetNumber);
                break;
            case ActionType.Protest:
                // nothing to do now
                break;
        }
    }

    private void HandleEvent(ActionEnabledEvent @event)
    {
        // Looks up the value with GetSharedValue rather than GetOrCreateActionLogValue, unlike the
        // delete, confirm and flag handlers.
        var sharedValue = _aggregator.GetSharedValue(@event.FixtureId);
        // Search order is standalone disableable action, then rally action, then point; clearing
        // DisabledByActionId enables the item again.
        if (sharedValue.ActionLog.TryGetGameAction<IDisableableAction>(@event.AggregateId, out var action))
        {
            sharedValue.ActionLog.UpdateGameAction<IDisableableAction>(action.Id, x => { x.DisabledByActionId = null; });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
        }
        else if (sharedValue.ActionLog.TryGetRallyAction<IRallyAction>(@event.AggregateId, out var rallyAction))
        {
            // The update targets the rally by RallyId while the lambda clears the flag on the
            // captured rally action, so the rally itself is what gets reported.
            var rallyActive =
                sharedValue.ActionLog.UpdateGameAction<RallyAction>(rallyAction.RallyId, x => { rallyAction.DisabledByActionId = null; });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, rallyActive);
        }
        else if (sharedValue.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            // A point without a parent is left unchanged and no event is raised.
            if (point.ParentActionId != null)
            {
                var pointActive = sharedValue.ActionLog.UpdateGameAction<IScoreChangingGameAction>(
                    point.ParentActionId.Value,
                    x =>
                    {
                        // Both the flag and the modified-by data change on the captured point,
                        // inside the update of its parent score-changing action.
                        point.DisabledByActionId = null;
                        point.UpdateModifiedBy(sharedValue);
                    });
                _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, pointActive);
            }
        }
    }

    private void HandleEvent(ActionDisabledEvent @event)
    {
        var sharedValue = _aggregator.GetSharedValue(@event.FixtureId);
        if (sharedValue.ActionLog.TryGetGameAction<IDisableableAction>(@event.AggregateId, out var action))
        {
            // Records which action caused the disable, so a later ActionEnabledEvent can clear it.
            sharedValue.ActionLog.UpdateGameAction<IDisableableAction>(action.Id, x => { x.DisabledByActionId = @event.CausedByActionId; });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
        }
        else if (sharedValue.ActionLog.TryGetRallyAction<IRallyAction>(@event.AggregateId, out var rallyAction))
        {
            var rally =
                sharedValue.ActionLog.UpdateGameAction<RallyAction>(rallyAction.RallyId, x => { rallyAction.DisabledByActionId = @event.CausedByActionId; });
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, rally);
        }
        else if (sharedValue.ActionLog.TryGetPointById(@event.AggregateId, out var point))
        {
            // As in the enable handler, a point without a parent is ignored and nothing is raised.
            if (point.ParentActionId != null)
            {
                var pointActive =
                    sharedValue.ActionLog.UpdateGameAction<IScoreChangingGameAction>(
                        point.ParentActionId.Value,
                        x =>
                        {
                            point.DisabledByActionId = @event.CausedByActionId;
                            point.UpdateModifiedBy(sharedValue);
                        });
                _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, pointActive);
            }
        }
    }
}
