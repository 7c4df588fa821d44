/*
 * Keeps the shared action log in step with sanction events for a fixture. Each handler fetches or
 * creates the fixture's log value, then adds, inserts or changes a SanctionAction in it.
 * SanctionService handles effects on other sanctions and actions, and CountRecalculationService
 * refreshes the substitution count for the action's gameset. The aggregator's event raisers then
 * announce the change, passing the value's IsRebootstrapping flag along. Nothing is handled until
 * RegisterEvents has been called, and every handler reads and writes the same per-fixture value
 * held by the aggregator.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class
    SanctionEventHandler :
        IEventHandler
{
    /// <summary>
    /// Source of the event dispatcher, the per-fixture log values and the raisers for setup and
    /// game-action notifications.
    /// </summary>
    private readonly SharedActionAggregator _aggregator;
    private readonly CountRecalculationService _countRecalculationService;
    private readonly SanctionService _sanctionService;

    public SanctionEventHandler(
        SharedActionAggregator aggregator,
        CountRecalculationService countRecalculationService,
        SanctionService sanctionService)
    {
        _aggregator = aggregator;
        _countRecalculationService = countRecalculationService;
        _sanctionService = sanctionService;
    }

    /// <summary>
    /// Binds each event type to the HandleEvent overload that takes it; the handler stays inert
    /// until this is called.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        // A new gameset is handled here too, because sanctions tied to team players and team
        // details are rebuilt from the setup at that point.
        dispatcher.Register<GamesetInitializedEvent>(this, HandleEvent);

        dispatcher.Register<SanctionAddedEvent>(this, HandleEvent);
        dispatcher.Register<SanctionReceiverSetEvent>(this, HandleEvent);
        dispatcher.Register<SanctionTypeSetEvent>(this, HandleEvent);
        dispatcher.Register<SanctionOutcomeSetEvent>(this, HandleEvent);
        dispatcher.Register<SanctionSubstitutedInPlayerSetEvent>(this, HandleEvent);
        dispatcher.Register<SanctionEditedEvent>(this, HandleEvent);
        dispatcher.Register<SanctionInsertedEvent>(this, HandleEvent);

        dispatcher.Register<SanctionSubstitutionInsertedEvent>(this, HandleEvent);
        dispatcher.Register<SanctionSubstitutionEditedEvent>(this, HandleEvent);
        dispatcher.Register<SanctionSubstitutionDeletedEvent>(this, HandleEvent);
    }

    /// Any team player/details update can potentially create/delete a sanction. (eg. player can be linked)
    private void HandleEvent(GamesetInitializedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Player sanctions are removed before the players update is raised, and team sanctions
        // before the details update, so each raise happens only after its matching sanctions have
        // been cleared.
        _sanctionService.RemoveTeamPlayerSanctions(@event.FixtureId);
        _aggregator.GameSetupEvents.RaiseTeamPlayersUpdated(
            @event,
            value.IsRebootstrapping,
            value.Setup.TeamOnePlayers,
            value.Setup.TeamTwoPlayers,
            false
        );

        _sanctionService.RemoveTeamSanctions(@event.FixtureId);
        _aggregator.GameSetupEvents.RaiseTeamDetailsUpdated(
            @event,
            value.IsRebootstrapping,
            value.Setup.TeamOneDetails,
            value.Setup.TeamTwoDetails,
            false
        );
    }

    private void HandleEvent(SanctionAddedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Only team and outcome are known when a sanction is first added; receiver, type and
        // substitute arrive later through their own events.
        var action = new SanctionAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
        {
            SanctionedTeamId = @event.SanctionedTeamId,
            SanctionOutcome = @event.SanctionOutcome,
        };

        // The last action is read before the new one is added, since afterwards the new action
        // would be last; its Id serves both as the linked parent and as the anchor in the "added
        // after" notification, and is null on an empty log.
        var lastAction = value.ActionLog.GetLastGameActionOrDefault();
        _sanctionService.UpdateLinkedParentActionId(@event.FixtureId, action, lastAction?.Id);
        value.ActionLog.AddGameAction(action);

        _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(
            @event,
            value.IsRebootstrapping,
            lastAction?.Id,
            action
        );

        // The outcome is applied after the add notification, so listeners first see the new action
        // and then an update carrying the service's result; the returned action replaces the local
        // one.
        action = _sanctionService.UpdateSanctionActionOutcome(@event.FixtureId, action, @event.AggregateId, @event.SanctionOutcome);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(SanctionReceiverSetEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Runs before the receiver fields are written, so the logged action still holds its
        // previous receiver when the service looks at it.
        _sanctionService.UpdateSanctionAfterReceiver(@event);

        var action = value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                x =>
                {
                    x.SanctionFor = @event.SanctionFor;
                    x.SanctionedPlayerId = @event.SanctionedPlayerId;
                });
        // A change of player can change the substitution count, so the count is refreshed for the
        // action's gameset after the update.
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(SanctionTypeSetEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Changing the type touches neither the substitution count nor the service.
        var action = value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId, x => x.SanctionType = @event.SanctionType);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(SanctionOutcomeSetEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The service works on the action fetched from the log and returns the result, so it can
        // rewrite fields beyond the outcome.
        var sanctionAction = value.GetGameAction<SanctionAction>(@event.AggregateId);
        var action = _sanctionService.UpdateSanctionActionOutcome(@event.FixtureId, sanctionAction, @event.AggregateId, @event.SanctionOutcome);
        // The service's result is copied back into the logged action field by field; the
        // notification below sends the service's returned object rather than the one returned by
        // UpdateGameAction.
        value.ActionLog.UpdateGameAction<SanctionAction>(@event.AggregateId, x =>
        {
            x.SanctionOutcome = action.SanctionOutcome;
            x.SanctionFor = action.SanctionFor;
            x.SanctionType = action.SanctionType;
            x.SanctionedPlayerId = action.SanctionedPlayerId;
            x.SubstitutedInPlayerId = action.SubstitutedInPlayerId;
        });
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(SanctionSubstitutedInPlayerSetEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                sanctionAction =>
                {
                    // Medical assistance is updated inside the callback before the new
                    // substitution ids are set, so it still sees the action's previous
                    // substitution.
                    _sanctionService.UpdateMedicalAssistance(@event, sanctionAction);
                    sanctionAction.SubstitutionId = @event.SubstitutionId;
                    sanctionAction.SubstitutedInPlayerId = @event.SubstitutedInPlayerId;
                }
            );
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    /// <summary>
    /// Only relinks the substitution id: no count is refreshed and no notification is raised.
    /// </summary>
    private void HandleEvent(SanctionSubstitutionInsertedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                sanctionAction => { sanctionAction.SubstitutionId = @event.SubstitutionId; }
            );
    }

    private void HandleEvent(SanctionSubstitutionEditedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                sanctionAction =>
                {
                    sanctionAction.SubstitutionId = @event.SubstitutionId;
                }
            );
    }

    /// <summary>
    /// Unlinks the substitution: Guid.Empty and default mark that the sanction has no substitute,
    /// and the count is then refreshed.
    /// </summary>
    private void HandleEvent(SanctionSubstitutionDeletedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                sanctionAction =>
                {
                    sanctionAction.SubstitutionId = Guid.Empty;
                    sanctionAction.SubstitutedInPlayerId = default;
                }
            );
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(SanctionEditedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        
        // A snapshot taken before the update, so UpdateWhenSanctionDeleted receives the values the
        // sanction had before this edit.
        var oldSanction = value
            .GetGameAction<SanctionAction>(@event.AggregateId)
            .Clone();
        
        var action = value
            .ActionLog
            .UpdateGameAction<SanctionAction>(@event.AggregateId,
                x =>
                {
                    x.SanctionedTeamId = @event.Sanction.SanctionedTeamId;
                    x.SanctionOutcome = @event.Sanction.SanctionOutcome;
                    x.SanctionFor = @event.Sanction.SanctionFor;
                    x.SanctionedPlayerId = @event.Sanction.SanctionedPlayerId;
                    x.SanctionType = @event.Sanction.SanctionType;
                    x.SubstitutedInPlayerId = @event.Sanction.SubstitutedInPlayerId;
                    // An edit marks the sanction as confirmed whatever its earlier state was.
                    x.IsConfirmed = true;
                    x.IsUserFlagged = @event.IsUserFlagged;
                }
            );

        // The order matters here: notify, refresh the count, undo the effects of the old sanction,
        // then apply the effects of the edited one.
        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
        _sanctionService.UpdateWhenSanctionDeleted(@event, oldSanction);
        _sanctionService.UpdateSanctionsAndRaise(@event, action);
    }

    private void HandleEvent(SanctionInsertedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = new SanctionAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
        {
            SanctionedTeamId = @event.Sanction.SanctionedTeamId,
            SanctionOutcome = @event.Sanction.SanctionOutcome,
            SanctionFor = @event.Sanction.SanctionFor,
            SanctionedPlayerId = @event.Sanction.SanctionedPlayerId,
            SanctionType = @event.Sanction.SanctionType,
            SubstitutedInPlayerId = @event.Sanction.SubstitutedInPlayerId,
            IsConfirmed = true,
            IsUserFlagged = @event.IsUserFlagged,
        };

        // An empty AfterActionId means insert at the head of the log; that same empty id is then
        // passed as the anchor in the notification.
        if (@event.AfterActionId == Guid.Empty)
        {
            value.ActionLog.AddAtStart(action);
        }
        else
        {
            value.ActionLog.AddGameActionAfter(@event.AfterActionId, action);
        }

        _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(
            @event,
            value.IsRebootstrapping,
            @event.AfterActionId,
            action
        );

        // The count is refreshed before the sanction effects are applied, matching the order used
        // when a sanction is edited.
        _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
        _sanctionService.UpdateSanctionsAndRaise(@event, action);
    }
}
