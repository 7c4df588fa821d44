/*
 * Keeps a fixture's action log in step with generic game-action events. Each handler fetches or
 * creates the log for the event's fixture, then changes the affected action, team scoreboard or
 * whole log. Where a handler raises a notification through the shared aggregator, it makes its
 * change first, stamping the event's UTC time and correlation id. RegisterEvents must run before
 * any handler is reached; the handlers reach the dispatcher and log store only through the
 * ActionLogAggregator given to the constructor.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using GameAction = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase.GameAction;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class GameActionLogAggregator(ActionLogAggregator aggregator)
{
    /// <summary>
    /// Registers one overload per event type, with this instance as the registrant, so the
    /// dispatcher picks the handler by the event's type.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = aggregator.EventDispatcher;
        dispatcher.Register<GameActionRemovedEventDto>(this, HandleEvent);
        dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, HandleEvent);
        dispatcher.Register<GameActionTimeModifiedEventDto>(this, HandleEvent);
        dispatcher.Register<GameActionsFlagsModifiedEventDto>(this, HandleEvent);
        dispatcher.Register<GameRulesUpdatedEventDto>(this, HandleEvent);
        dispatcher.Register<GameActionsMovedEventDto>(this, HandleEvent);
        dispatcher.Register<FixtureClearedEventDto>(this, HandleEvent);
        dispatcher.Register<GameActionConfirmedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(GameActionRemovedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // DisableGameAction hands back the affected action through its out parameter, so its
        // metadata can be stamped and the deleted notification can carry it.
        actionLog.DisableGameAction(@event.GameActionId, out var action, @event.UtcEventTime);
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        action.Metadata.DeletedUtc = @event.UtcEventTime;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionDeleted(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
        // When the removed action is a participation record, participations are recalculated from
        // the log, after the deleted notification has been raised.
        if (action is ParticipationModel)
        {
            ParticipationActionLogAggregator.RecalculateParticipations(actionLog);
        }
    }

    private void HandleEvent(GameActionFieldLocationModifiedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLog.GetGameAction(@event.GameActionId);
        // The event's location is converted to the aggregator's position type and replaces the
        // previous field location outright.
        action.FieldLocation = @event.Location.ToAggregatorActionPosition();
        action.Metadata.EditedUtc = @event.UtcEventTime;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(GameActionTimeModifiedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLog.GetGameAction(@event.GameActionId);
        // Only the in-period clock value changes. The cast truncates fractional milliseconds, so a
        // clock of 12.7 ms is stored as 12.
        action.InGameTime.PeriodTimeInMilliseconds = (int)@event.GameClockTime.TotalMilliseconds;
        action.Metadata.EditedUtc = @event.UtcEventTime;
        action.Metadata.UpdatedUtc = @event.UtcEventTime;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }

    private void HandleEvent(GameActionsFlagsModifiedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The null-forgiving operator only silences the compiler; each listed action gets its own
        // updated notification.
        foreach (var updated in @event.GameActionsWithFlagsUpdated!)
        {
            var action = actionLog.GetGameAction(updated.GameActionId);
            // The flag array is rebuilt from the event, so any flag not listed in the event is
            // dropped rather than kept.
            action.Flags = updated.Flags
                .Select(flag => GetFlagModel(action, flag))
                .ToArray();
            aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
        }
    }

    /// <summary>
    /// Both teams get the same bonus threshold. No notification is raised, so the value is only
    /// seen through later reads of the scoreboard.
    /// </summary>
    private void HandleEvent(GameRulesUpdatedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var homeTeam = actionLog.GetTeam(TeamIdDto.Team1);
        var awayTeam = actionLog.GetTeam(TeamIdDto.Team2);
        homeTeam.Scoreboard.TeamFoulsCountBeforeBonus = @event.GameRules.NumberOfTeamFoulsBeforeBonus;
        awayTeam.Scoreboard.TeamFoulsCountBeforeBonus = @event.GameRules.NumberOfTeamFoulsBeforeBonus;
    }

    /// <summary>
    /// Moved actions keep their order from the event. Moving A then B after T puts A after T and B
    /// after A.
    /// </summary>
    private void HandleEvent(GameActionsMovedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var targetEventId = @event.TargetEventIdToInsertAfter;
        foreach (var eventId in @event.GameEventIds)
        {
            actionLog.MoveGameAction(targetEventId, eventId, out var movedAction, out var childrenMovedActions);
            aggregator.RaiseActionMoved(@event.FixtureId, @event.GetCorrelationId(), movedAction, @event.UtcEventTime, targetEventId);

            // The next listed action is anchored after the one just moved, which is what keeps the
            // chain in event order.
            targetEventId = eventId;
            foreach (var childrenMovedAction in childrenMovedActions)
            {
                // Each child of a moved action is reported as placed after its parent, not after
                // the move target.
                aggregator.RaiseActionMoved(@event.FixtureId, @event.GetCorrelationId(), childrenMovedAction, @event.UtcEventTime, movedAction.Id);
            }
        }
    }

    private void HandleEvent(FixtureClearedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The log is reset in place for this fixture, and no notification is raised for the reset.
        actionLog.Reset();
    }

    /// <summary>
    /// The two player-related flags copy the action's player shirt number and name, which are null
    /// when the action has no player. An unlisted flag value throws, which leaves actions earlier
    /// in the same event already updated.
    /// </summary>
    private static FlagModel GetFlagModel(GameAction action, GameActionFlagDto flag)
    {
        return flag switch
        {
            GameActionFlagDto.User => FlagModel.User(),
            GameActionFlagDto.PlayerNotOnCourt => FlagModel.PlayerNotOnCourt(action.Player?.ShirtNumber, action.Player?.FullName),
            GameActionFlagDto.MissingRebound => FlagModel.MissingRebound(),
            GameActionFlagDto.InvalidFreeThrowTeam => FlagModel.InvalidFreeThrowTeam(),
            GameActionFlagDto.FreeThrowNotLinkedToFoul => FlagModel.FreeThrowNotLinkedToFoul(),
            GameActionFlagDto.PlayerAlreadyOnCourt => FlagModel.PlayerAlreadyOnCourt(action.Player?.ShirtNumber, action.Player?.FullName),
            GameActionFlagDto.RegisteredAheadGameClock => FlagModel.RegisteredAheadGameClock(),
            GameActionFlagDto.InvalidBallPossessionForGivenAction => FlagModel.InvalidBallPossessionForGivenAction(),
            GameActionFlagDto.InvalidGameTimeForThrowInFoulType => FlagModel.InvalidGameTimeForThrowInFoulType(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private void HandleEvent(GameActionConfirmedEventDto @event)
    {
        var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var action = actionLog.GetGameAction<GameAction>(@event.GameActionId);
        // Actions that cannot be confirmed are skipped silently, with no notification and no
        // metadata change.
        if (action is not IConfirmableGameAction confirmableGameAction)
        {
            return;
        }

        confirmableGameAction.IsConfirmed = true;
        aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), action, @event.UtcEventTime);
    }
}
