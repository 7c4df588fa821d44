/*
 * Maintains each fixture's action log read model by handling game-clock, user-flag, face-off and
 * timeout events. Every handler gets or creates the fixture's ActionLogValue, then either inserts
 * a new action or changes an existing one through UpdateGameAction. It then raises an added or
 * updated notification carrying the event's correlation id and UTC time, and finishes with
 * HandleFlaggedAction. Handlers that create or insert actions, edit them in full or change their
 * clock also run ValidateActions over all flaggable actions between the notification and the flag
 * handling. Handlers that set a single field skip that step.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        /// <summary>
        /// Passes the fixture id, correlation id and affected actions to ActionFlagsUpdated
        /// subscribers; the null-conditional invoke makes this a no-op when nobody is subscribed.
        /// </summary>
        private void RaiseActionLogActionFlagsUpdated(string fixtureId, Guid correlationId, IEnumerable<IFlaggableGameAction> gameActions)
        {
            ActionFlagsUpdated?.Invoke(this, new ActionLogActionFlagsUpdatedEventArgs(fixtureId, correlationId, gameActions));
        }

        /// <summary>
        /// Takes the final entry of GetActionLog for the fixture; when the log is empty,
        /// LastOrDefault yields null, so callers must handle a null action.
        /// </summary>
        public IGameAction GetLastGameAction(string fixtureId)
        {
            return GetActionLog(fixtureId).LastOrDefault();
        }

        /// <summary>
        /// Clock changes can affect any kind of action, so the update targets the GameAction base
        /// type rather than a specific subtype.
        /// </summary>
        private void HandleEvent(GameActionClockUpdatedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<GameAction>(@event.AggregateId, a => { a.GameClock = @event.GameClock; });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            // A clock edit is one of the changes that reruns validation across every flaggable
            // action in the fixture, after listeners have seen the updated action.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Only the user flag changes here, so no validation pass runs; the action is updated,
        /// announced and then passed through flag handling.
        /// </summary>
        private void HandleEvent(UserFlaggedActionEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<GameAction>(
                @event.AggregateId,
                ga => ga.UpdateUserFlag(@event.IsUserFlagged));

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// A live face-off: the action takes its period sequence number, number and type from the
        /// period looked up by id, and takes the log's next action number at construction time.
        /// </summary>
        private void HandleEvent(FaceOffCalledEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLogValue.GetPeriod(@event.PeriodId);

            // InsertGameAction places the action at the event's relative position and returns,
            // through expectedActionId, an id that is forwarded with the new action to
            // RaiseGameActionAddedAfter.
            var gameAction = actionLogValue.InsertGameAction(@event.ActionRelativePosition,
                new FaceOffAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType,
                    @event.Location, @event.Reason, actionLogValue.NextActionNumber), out var expectedActionId);

            // The final false marks this as a live call; the Inserted handlers pass true for the
            // same notification.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, expectedActionId, gameAction, @event.UtcEventTime, false);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Fills in one side's face-off player; a later event for the same team replaces the
        /// earlier player id.
        /// </summary>
        private void HandleEvent(FaceOffPlayerSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                // Only TeamOne is tested explicitly, so any other TeamId value, not just TeamTwo,
                // writes to TeamTwoPlayerId.
                if (@event.TeamId == Domain.Shared.Enums.TeamId.TeamOne)
                {
                    action.TeamOnePlayerId = @event.PlayerId;
                }
                else
                {
                    action.TeamTwoPlayerId = @event.PlayerId;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Sets only the winning team; puck state and players are left as they were.
        /// </summary>
        private void HandleEvent(FaceOffWinnerSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                action.WinnerTeamId = @event.TeamId;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Location can change after the face-off was called, replacing the value given at
        /// creation.
        /// </summary>
        private void HandleEvent(FaceOffLocationSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                action.Location = @event.Location;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Records whether the puck was dropped, copying the event's flag as is, so it can also be
        /// set back to false.
        /// </summary>
        private void HandleEvent(FaceOffPuckDroppedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                action.PuckDropped = @event.PuckDropped;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// A retake overwrites both puck-dropped and winner inside one update callback, so a single
        /// updated notification carries both changes.
        /// </summary>
        private void HandleEvent(FaceOffRetakenEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                action.PuckDropped = @event.PuckDropped;
                action.WinnerTeamId = @event.WinnerTeamId;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// A full edit replaces every editable face-off field, including the user flag. The period,
        /// sequence values and action number set at creation stay untouched, and validation reruns
        /// because the clock may have moved.
        /// </summary>
        private void HandleEvent(FaceOffEditedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<FaceOffAction>(@event.AggregateId, (action) =>
            {
                action.GameClock = @event.GameClock;
                action.PuckDropped = @event.PuckDropped;
                action.TeamOnePlayerId = @event.TeamOnePlayerId;
                action.TeamTwoPlayerId = @event.TeamTwoPlayerId;
                action.WinnerTeamId = @event.WinnerTeamId;
                action.Location = @event.Location;
                action.Reason = @event.Reason;
                action.UpdateUserFlag(@event.IsUserFlagged);
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Unlike FaceOffCalledEvent, the inserted face-off is fully built, with players, winner,
        /// puck state and user flag, before it enters the log. The added notification therefore
        /// already shows its complete state.
        /// </summary>
        private void HandleEvent(FaceOffInsertedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLogValue.GetPeriod(@event.PeriodId);

            var gameAction = new FaceOffAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number,
                period.PeriodType, @event.Location, @event.Reason, actionLogValue.NextActionNumber)
            {
                PuckDropped = @event.PuckDropped,
                TeamOnePlayerId = @event.TeamOnePlayerId,
                TeamTwoPlayerId = @event.TeamTwoPlayerId,
                WinnerTeamId = @event.WinnerTeamId
            };
            // The flag is applied before insertion so the action is already flagged when
            // validation and flag handling see it.
            gameAction.UpdateUserFlag(@event.IsUserFlagged);

            // InsertPosition is used here, whereas the live handlers use ActionRelativePosition;
            // both feed the same InsertGameAction overload.
            var insertedAction = actionLogValue.InsertGameAction(@event.InsertPosition, gameAction,
                out var expectedActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, expectedActionId, insertedAction, @event.UtcEventTime, true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// A live timeout is built like a live face-off, with period data from GetPeriod and the
        /// log's next action number, and carries the timeout type and team given in the call.
        /// </summary>
        private void HandleEvent(TimeoutCalledEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLogValue.GetPeriod(@event.PeriodId);

            var gameAction = actionLogValue.InsertGameAction(@event.ActionRelativePosition,
                new TimeoutAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, 
                    @event.TimeoutType, @event.TeamId, actionLogValue.NextActionNumber), out var expectedActionId);

            // Listeners get the new timeout with the id from InsertGameAction, and the false flag
            // marks it as live rather than inserted.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, expectedActionId, gameAction, @event.UtcEventTime, false);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Type and team are set together, so any change of type also reassigns the team from the
        /// same event.
        /// </summary>
        private void HandleEvent(TimeoutTypeSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<TimeoutAction>(@event.AggregateId, (action) =>
            {
                action.TimeoutType = @event.Type;
                action.TeamId = @event.TeamId;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// A full timeout edit replaces type, team, clock and user flag; because the clock may
        /// change, validation runs again after the update is announced.
        /// </summary>
        private void HandleEvent(TimeoutEditedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLogValue.UpdateGameAction<TimeoutAction>(@event.AggregateId, (action) =>
            {
                action.TimeoutType = @event.TimeoutType;
                action.TeamId = @event.TeamId;
                action.GameClock = @event.GameClock;
                action.UpdateUserFlag(@event.IsUserFlagged);
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }

        /// <summary>
        /// Builds a complete timeout, including its user flag, before insertion, mirroring
        /// FaceOffInsertedEvent.
        /// </summary>
        private void HandleEvent(TimeoutInsertedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLogValue.GetPeriod(@event.PeriodId);
            var gameAction = new TimeoutAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType,
                @event.TimeoutType, @event.TeamId, actionLogValue.NextActionNumber);

            gameAction.UpdateUserFlag(@event.IsUserFlagged);

            var insertedAction = actionLogValue.InsertGameAction(@event.InsertPosition, gameAction,
                out var expectedActionId);

            // The true argument marks this action as inserted, which is the only difference from
            // the live TimeoutCalledEvent notification.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, expectedActionId, insertedAction, @event.UtcEventTime, true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLogValue);
        }
    }
}
