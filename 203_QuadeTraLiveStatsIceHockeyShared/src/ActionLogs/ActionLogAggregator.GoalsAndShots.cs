/*
 * Applies goal, shot and period events to the per-fixture ActionLogValue that this aggregator
 * keeps, keyed by each event's FixtureId. Handlers for events that set one detail look up the
 * existing GoalAction or ShotAction by the event's AggregateId and change fields inside
 * UpdateGameAction. They then call RaiseGameActionUpdated and HandleFlaggedAction, in that order.
 * Insert and shot-attempt handlers build a new action from the event, the period returned by
 * GetPeriod, NextActionNumber and CurrentLeftTeamId, place it with InsertGameAction and report it
 * through RaiseGameActionAddedAfter. Edit, insert and attempt handlers also run ValidateActions
 * over every flaggable action before HandleFlaggedAction, while the period handler moves the
 * current-period fields and registers the period.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    /// <summary>
    /// This aggregator processes action logs on ice hockey games.
    /// </summary>
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        #region Goals

        /// <summary>
        /// Sets only the net location of an existing goal; every other goal field keeps its value.
        /// </summary>
        private void HandleEvent(GoalNetLocationSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<GoalAction>(@event.AggregateId, act =>
            {
                act.NetLocation = @event.Location;
            });

            // RaiseGameActionUpdated receives the action returned by UpdateGameAction, so it
            // reports the goal with its new net location. HandleFlaggedAction then runs on the
            // whole fixture value rather than on this one goal.
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Writes all four assist fields from the event in one step, so the secondary fields are
        /// overwritten even when only the primary assist changed.
        /// </summary>
        private void HandleEvent(GoalAssistsSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<GoalAction>(@event.AggregateId, act =>
            {
                // Here the assist ids are replaced with the event's SettableField values, whereas
                // the edit and insert handlers call SetValue on the existing fields with plain
                // ids.
                act.PrimaryAssistingPlayerId = @event.SettableFieldPrimaryAssistPlayerId;
                act.SecondaryAssistingPlayerId = @event.SettableFieldSecondaryAssistPlayerId;
                act.PrimaryAssistingPlayerLocation = @event.PrimaryAssistLocation;
                act.SecondaryAssistingPlayerLocation = @event.SecondaryAssistLocation;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Both lineups are overwritten together from the event, so a lineup left out of the event
        /// is not kept from before.
        /// </summary>
        private void HandleEvent(GoalLineupSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<GoalAction>(@event.AggregateId, act =>
            {
                act.TeamOneLineup = @event.TeamOneLineup;
                act.TeamTwoLineup = @event.TeamTwoLineup;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Only the Confirmed flag changes. IsConfirmed is copied as given, so this event can also
        /// turn confirmation off.
        /// </summary>
        private void HandleEvent(GoalConfirmedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<GoalAction>(@event.AggregateId, act =>
            {
                act.Confirmed = @event.IsConfirmed;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// A full goal edit overwrites every listed field from the event, including the user flag
        /// through UpdateUserFlag. The period, sequence and action number set at insertion are not
        /// touched.
        /// </summary>
        private void HandleEvent(GoalEditedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<GoalAction>(@event.AggregateId, gameReactionAction =>
            {
                gameReactionAction.Confirmed = @event.IsConfirmed;
                gameReactionAction.TeamId = @event.TeamId;
                gameReactionAction.GameClock = @event.GameClock;
                // On a goal, PlayerId and Location hold the scorer, taken from ScoringPlayerId and
                // ScoringPlayerLocation.
                gameReactionAction.PlayerId = @event.ScoringPlayerId;
                gameReactionAction.PrimaryAssistingPlayerId.SetValue(@event.PrimaryAssistPlayerId);
                gameReactionAction.SecondaryAssistingPlayerId.SetValue(@event.SecondaryAssistPlayerId);
                gameReactionAction.Location = @event.ScoringPlayerLocation;
                gameReactionAction.PrimaryAssistingPlayerLocation = @event.PrimaryAssistLocation;
                gameReactionAction.SecondaryAssistingPlayerLocation = @event.SecondaryAssistLocation;
                gameReactionAction.NetLocation = @event.NetLocation;
                gameReactionAction.TeamOneLineup = @event.TeamOneLineup;
                gameReactionAction.TeamTwoLineup = @event.TeamTwoLineup;
                gameReactionAction.UpdateUserFlag(@event.IsUserFlagged);
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            // An edit can change GameClock and TeamId. ValidateActions is called only from the
            // edit, insert and attempt handlers, while the single-field setters in this file skip
            // it.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(GoalInsertedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            // The new goal takes SequenceNumber, Number and PeriodType from the period looked up
            // by the event's PeriodId, not from fields on the event itself.
            var period = action.GetPeriod(@event.PeriodId);

            // NextActionNumber and CurrentLeftTeamId are read while the goal is built, before
            // InsertGameAction runs, so the goal takes the values current at that moment.
            var goalAction = new GoalAction(
                             @event.AggregateId,
                             @event.ScoringPlayerLocation,
                             @event.PeriodId,
                             @event.GameClock,
                             @event.TeamId,
                             period.SequenceNumber,
                             period.Number,
                             period.PeriodType,
                             action.NextActionNumber,
                             action.CurrentLeftTeamId)
            {
                Confirmed = @event.IsConfirmed,
                PlayerId = @event.ScoringPlayerId,
                PrimaryAssistingPlayerLocation = @event.PrimaryAssistLocation,
                SecondaryAssistingPlayerLocation = @event.SecondaryAssistLocation,
                NetLocation = @event.NetLocation,
                TeamOneLineup = @event.TeamOneLineup,
                TeamTwoLineup = @event.TeamTwoLineup,
            };

            // The assist ids are not part of the initializer and are set through SetValue once the
            // goal exists.
            goalAction.PrimaryAssistingPlayerId.SetValue(@event.PrimaryAssistPlayerId);
            goalAction.SecondaryAssistingPlayerId.SetValue(@event.SecondaryAssistPlayerId);

            // The user flag is applied before insertion, so the goal already carries it when the
            // added notification and validation run.
            goalAction.UpdateUserFlag(@event.IsUserFlagged);

            // InsertGameAction places the goal at InsertPosition and hands back a nullable
            // precedingActionId, which is passed straight on to RaiseGameActionAddedAfter together
            // with the action it returns.
            var insertedActionGame = action.InsertGameAction(@event.InsertPosition, goalAction, out Guid? precedingActionId);
            // The last argument is true here and in the shot insert handler, and false only for
            // ShotAttemptedEvent.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, precedingActionId, insertedActionGame, @event.UtcEventTime, true);
                        ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

        }
        #endregion Goals

        #region Shots

        /// <summary>
        /// Creates a shot with only location, period, clock and team. Player, outcome and blocker
        /// are left for the shot events handled below.
        /// </summary>
        private void HandleEvent(ShotAttemptedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);

            var shotAction = new ShotAction(@event.AggregateId,
                @event.Location,
                @event.PeriodId,
                @event.GameClock,
                @event.TeamId,
                period.SequenceNumber,
                period.Number,
                period.PeriodType,
                action.NextActionNumber,
                action.CurrentLeftTeamId);

            // The position comes from ActionRelativePosition here, rather than from the
            // InsertPosition used by both insert handlers.
            var insertedActionGame = action.InsertGameAction(@event.ActionRelativePosition, shotAction, out Guid? precedingActionId); 
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, precedingActionId, insertedActionGame, @event.UtcEventTime, false);
                        ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

        }

        /// <summary>
        /// Sets only the shooter; location, outcome and blocker stay as they were.
        /// </summary>
        private void HandleEvent(ShotPlayerAssignedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<ShotAction>(@event.AggregateId, act =>
            {
                act.PlayerId = @event.PlayerId;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Changes only the shooter's location on an existing shot.
        /// </summary>
        private void HandleEvent(ShotPlayerLocationSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<ShotAction>(@event.AggregateId, act =>
            {
                act.Location = @event.Location;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Setting the outcome also overwrites BlockedByPlayerId with the event's BlockingPlayerId.
        /// As a result, an outcome change can replace a blocker assigned earlier by
        /// ShotBlockingPlayerAssignedEvent.
        /// </summary>
        private void HandleEvent(ShotOutcomeSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<ShotAction>(@event.AggregateId, act =>
            {
                act.Outcome = @event.Outcome;
                act.BlockedByPlayerId = @event.BlockingPlayerId;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// Changes only the blocker and leaves the outcome as it is.
        /// </summary>
        private void HandleEvent(ShotBlockingPlayerAssignedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<ShotAction>(@event.AggregateId, act =>
            {
                act.BlockedByPlayerId = @event.PlayerId;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        /// <summary>
        /// A shot edit rewrites location, clock, team, player, outcome, blocker and user flag. The
        /// period and action number fixed at creation are not touched.
        /// </summary>
        private void HandleEvent(ShotEditedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = action.UpdateGameAction<ShotAction>(@event.AggregateId, gameReactionAction =>
            {
                gameReactionAction.Location = @event.Location;
                gameReactionAction.GameClock = @event.GameClock;
                gameReactionAction.TeamId = @event.TeamId;
                gameReactionAction.PlayerId = @event.PlayerId;
                gameReactionAction.Outcome = @event.Outcome;
                gameReactionAction.BlockedByPlayerId = @event.BlockedByPlayerId;
                gameReactionAction.UpdateUserFlag(@event.IsUserFlagged);

            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);
            // As with goal edits, validation over all flaggable actions runs after the update
            // notification and before HandleFlaggedAction.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(ShotInsertedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);

            // Unlike ShotAttemptedEvent, an inserted shot arrives complete, with player, outcome
            // and blocker set in the initializer.
            var insertedEvent = new ShotAction(
                @event.AggregateId,
                @event.Location,
                @event.PeriodId,
                @event.GameClock,
                @event.TeamId,
                period.SequenceNumber,
                period.Number,
                period.PeriodType,
                action.NextActionNumber,
                action.CurrentLeftTeamId)
            {
                PlayerId = @event.PlayerId,
                Outcome = @event.Outcome,
                BlockedByPlayerId = @event.BlockedByPlayerId,
            };

            // The flag is set before InsertGameAction, so the notification and validation see the
            // flagged state.
            insertedEvent.UpdateUserFlag(@event.IsUserFlagged);
            var insertedActionGame = action.InsertGameAction(@event.InsertPosition, insertedEvent, out Guid? precedingActionId);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, precedingActionId, insertedActionGame, @event.UtcEventTime, true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

        }

        #endregion Shots

        #region Periods

        /// <summary>
        /// Moves the fixture's current-period fields to the new period and registers it with
        /// AddPeriod. For example, a set-up with sequence number 4 and period number 1 leaves
        /// CurrentPeriodSequenceNumber at 4 and CurrentPeriodNumber at 1, and CurrentPeriodId
        /// becomes the event's AggregateId.
        /// </summary>
        private void HandleEvent(PeriodSetUpEventBase @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            action.CurrentPeriodSequenceNumber = @event.PeriodSequenceNumber;
            action.CurrentPeriodNumber = @event.PeriodNumber;
            action.CurrentPeriodId = @event.AggregateId;
            action.PeriodType = @event.PeriodType;
            // AddPeriod receives the same id, sequence number, number and type that were just
            // written to the current-period fields. The insert and attempt handlers read
            // SequenceNumber, Number and PeriodType through GetPeriod.
            action.AddPeriod(@event.AggregateId, @event.PeriodSequenceNumber, @event.PeriodNumber, @event.PeriodType);
        }
        #endregion Periods
    }
}
