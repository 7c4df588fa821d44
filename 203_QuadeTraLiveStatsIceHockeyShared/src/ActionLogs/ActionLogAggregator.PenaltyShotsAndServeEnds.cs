/*
 * Keeps the per-fixture action log up to date as penalty-shot and foul-serve-end events arrive.
 * Each handler loads or creates the fixture's aggregated value, then either adds a new game action
 * with InsertGameAction or changes an existing one with UpdateGameAction, and raises a matching
 * added or updated notification. Handlers that add or fully edit an action then rerun
 * ValidateActions over every flaggable action before HandleFlaggedAction, while single-field
 * setters call only HandleFlaggedAction. The serve-end handlers then copy the serve-end data onto
 * the matching foul inside the penalty action whose id is the event's AggregateId.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    /// <summary>
    /// Aggregates the ActionLog ReadModel
    /// </summary>
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        #region Helpers

        private void HandleEvent(PenaltyShotOutcomeSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyShotAction = action.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, a => a.Outcome = @event.Outcome);
            // A shot that was confirmed as a goal loses that confirmation when its outcome is set
            // to anything other than Goal. Setting the outcome to Goal does not confirm it here;
            // only the edit and insert handlers derive confirmation from the outcome.
            if (penaltyShotAction.IsGoalConfirmed && @event.Outcome != PenaltyShotOutcome.Goal)
            {
                penaltyShotAction.IsGoalConfirmed = false;
            }
            // The update notification carries the action after both the outcome and the
            // confirmation reset are applied.
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyShotAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(PenaltyShotNetLocationSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            // Only the net location changes, so flaggable actions are not revalidated, but the
            // flagged state is still refreshed.
            var penaltyShot = action.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, a => a.NetLocation = @event.NetLocation);
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyShot, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(PenaltyShotIceLocationSetEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyShot = action.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, a => a.Location = @event.IceLocation);
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyShot, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(PenaltyShotPlayerAssignedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            // Player assignment fills in the shooter on a shot that PenaltyShotAwardedEvent
            // created without one.
            var penaltyShotAction = action.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, a => a.PlayerId = @event.PlayerId);
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyShotAction, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(PenaltyShotAwardedEvent @event)
        {
            // An award creates a bare shot with only team, clock and period set; player, outcome
            // and locations arrive later through the setter events in this file.
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);
            // Period sequence number, number and type come from the period looked up by PeriodId,
            // the action number from the log's NextActionNumber, and the left-side team from the
            // log's current value.
            var penaltyShotAction = new PenaltyShotAction(@event.AggregateId, @event.PeriodId, @event.GameClock, @event.TeamId, period.SequenceNumber, period.Number, period.PeriodType, action.NextActionNumber, action.CurrentLeftTeamId);
            // The action returned by InsertGameAction replaces the local one, so the notification
            // carries that instance. relativeActionId is the action id passed on to
            // RaiseGameActionAddedAfter as the point the new shot follows.
            penaltyShotAction = action.InsertGameAction(@event.ActionRelativePosition, penaltyShotAction, out Guid? relativeActionId);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, relativeActionId, penaltyShotAction, @event.UtcEventTime);
            // Validation covers every flaggable action in the log, not only the new shot.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }        

        private void HandleEvent(PenaltyShotEditedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            // An edit overwrites team, player, outcome, ice location, clock and user flag at once.
            // Net location and period are left as they were.
            var penaltyShot = action.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, a =>
            {
                a.TeamId = @event.TeamId;
                a.PlayerId = @event.PlayerId;
                a.Outcome = @event.Outcome;
                a.Location = @event.IceLocation;
                a.GameClock = @event.GameClock;
                a.UpdateUserFlag(@event.IsUserFlagged);
                // Confirmation is recomputed from the outcome. An edit to Goal confirms the goal,
                // and any other outcome clears it.
                a.IsGoalConfirmed = @event.Outcome is PenaltyShotOutcome.Goal;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyShot, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(PenaltyShotInsertedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);
            // An inserted shot is built fully populated, with goal confirmation derived from the
            // outcome in the same way as an edit.
            var penaltyShotAction = new PenaltyShotAction(@event.AggregateId, @event.PeriodId, @event.GameClock, @event.TeamId, period.SequenceNumber, period.Number, period.PeriodType, action.NextActionNumber, action.CurrentLeftTeamId)
            { TeamId = @event.TeamId, PlayerId = @event.PlayerId, Outcome = @event.Outcome, Location = @event.IceLocation, IsGoalConfirmed = @event.Outcome is PenaltyShotOutcome.Goal };
            // The user flag is applied before the shot enters the log, so the inserted instance
            // already carries it.
            penaltyShotAction.UpdateUserFlag(@event.IsUserFlagged);

            penaltyShotAction = action.InsertGameAction(@event.InsertPosition, penaltyShotAction, out Guid? relativeActionId);
            // This is the only handler in this file that passes true as the final argument to
            // RaiseGameActionAddedAfter.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, relativeActionId, penaltyShotAction, @event.UtcEventTime, true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);
        }

        private void HandleEvent(FoulServeEndedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);
            // The serve-end action is keyed by FoulServeEndId, not AggregateId, and unlike a
            // penalty shot it takes no left-side team.
            var foulServeEndAction = new FoulServeEndAction(@event.FoulServeEndId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, action.NextActionNumber)
            { PenaltyId = @event.PenaltyId, PlayerId = @event.PlayerId, TeamId = @event.TeamId, FoulType = @event.FoulType };

            foulServeEndAction = action.InsertGameAction(@event.ActionRelativePosition, foulServeEndAction, out Guid? relativeActionId);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, relativeActionId, foulServeEndAction, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

            // AggregateId identifies the penalty action that owns the foul. The penalty is updated
            // only after the new serve-end action has been inserted, validated and flag-checked.
            var actionPenalty = action.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                // The foul is matched by its FoulServeEndId. If no foul matches, the penalty is
                // left unchanged but an update is still raised for it.
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeEndId == @event.FoulServeEndId);
                if (foul != null)
                {
                    foul.EndServeGameClock = @event.GameClock;
                    foul.EndServePeriodId = @event.PeriodId;
                    // HasBeenServed is taken from the event as given, so a serve end can be
                    // recorded on a foul that is not marked as served.
                    foul.HasBeenServed = @event.HasBeenServed;
                }
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, actionPenalty, @event.UtcEventTime);
        }

        private void HandleEvent(FoulServeEndInsertedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = action.GetPeriod(@event.PeriodId);
            var foulServeEndAction = new FoulServeEndAction(@event.FoulServeEndId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, action.NextActionNumber)
            { PenaltyId = @event.PenaltyId, PlayerId = @event.PlayerId, TeamId = @event.TeamId, FoulType = @event.FoulType };

            foulServeEndAction = action.InsertGameAction(@event.InsertPosition, foulServeEndAction, out Guid? relativeActionId);
            // Here the user flag is applied after insertion, to the instance that InsertGameAction
            // returned.
            foulServeEndAction.UpdateUserFlag(@event.IsUserFlagged);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, relativeActionId, foulServeEndAction, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

            // The owning penalty's matching foul receives the same end clock, period and served
            // state as in FoulServeEndedEvent.
            var actionPenalty = action.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeEndId == @event.FoulServeEndId);
                if (foul != null)
                {
                    foul.EndServeGameClock = @event.GameClock;
                    foul.EndServePeriodId = @event.PeriodId;
                    foul.HasBeenServed = @event.HasBeenServed;
                }
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, actionPenalty, @event.UtcEventTime);
        }

        private void HandleEvent(FoulServeEndEditedEvent @event)
        {
            var action = GetOrCreateAggregatedValue(@event.FixtureId);
            // An edit changes only the serve end's clock and user flag; its period, player and
            // foul type stay as they were.
            var foulServeEndAction = action.UpdateGameAction<FoulServeEndAction>(@event.FoulServeEndId, a =>
            {
                a.GameClock = @event.GameClock;
                a.UpdateUserFlag(@event.IsUserFlagged);
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, foulServeEndAction, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, action.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, action);

            // Only the foul's EndServeGameClock follows the edit. Its EndServePeriodId and
            // HasBeenServed keep their earlier values.
            var actionPenalty = action.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeEndId == @event.FoulServeEndId);
                if (foul != null)
                {
                    foul.EndServeGameClock = @event.GameClock;
                }
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, actionPenalty, @event.UtcEventTime);
        }
        #endregion
    }
}
