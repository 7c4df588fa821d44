/*
 * Applies video-review events to a fixture's action log and announces each change. Every handler
 * fetches or creates the fixture's ActionLogValue, then changes or inserts one VideoReviewAction
 * and raises an updated or added-after notification. It then recounts whether the log holds
 * flagged actions and raises a change only when that answer flips. The edit and insert handlers
 * also rerun validation across all flaggable actions before that recount. The type and outcome
 * setters skip validation. The event-args class at the end carries the fixture, correlation id,
 * affected action and change time for those notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    // ReSharper disable InconsistentNaming()
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        /// <summary>
        /// Sets only type and team. UpdateGameAction finds the action with First, so an unknown id,
        /// or an id whose action is not a VideoReviewAction, throws InvalidOperationException. It
        /// also recomputes GameClockElapsed after the lambda runs.
        /// </summary>
        private void HandleEvent(VideoReviewTypeSetEvent @event)
        {
            var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var action = value.UpdateGameAction<VideoReviewAction>(@event.AggregateId, (a) =>
            {
                a.VideoReviewType = @event.VideoReviewType;
                a.TeamId = @event.TeamId;
            });
            this.RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, value);
        }

        /// <summary>
        /// Changes only the outcome and, like the type setter, goes straight to the flagged-status
        /// recount without a validation pass.
        /// </summary>
        private void HandleEvent(VideoReviewOutcomeSetEvent @event)
        {
            var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var action = value.UpdateGameAction<VideoReviewAction>(@event.AggregateId, (a) => a.VideoReviewOutcome = @event.VideoReviewOutcome);
            this.RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, value);
        }

        /// <summary>
        /// Overwrites every editable field, GameClock included, so the elapsed time recomputed
        /// inside UpdateGameAction follows the edited clock.
        /// </summary>
        private void HandleEvent(VideoReviewEditedEvent @event)
        {
            var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var action = value.UpdateGameAction<VideoReviewAction>(@event.AggregateId, (a) =>
            {
                a.ReviewableActionId = @event.ReviewableActionId;
                a.VideoReviewType = @event.VideoReviewType;
                a.TeamId = @event.TeamId;
                a.VideoReviewActionType = @event.VideoReviewActionType;
                a.VideoReviewOutcome = @event.VideoReviewOutcome;
                a.IsConfirmed = @event.IsConfirmed;
                a.GameClock = @event.GameClock;
                a.UpdateUserFlag(@event.IsUserFlagged);
            });
            this.RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            // Validates all flaggable actions, not just this one, and does so before
            // HandleFlaggedAction, so the recount runs after validation.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, value.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, value);
        }

        private void HandleEvent(VideoReviewInsertedEvent @event)
        {
            var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
            // GetPeriod indexes a dictionary, so the event's PeriodId must have been added earlier
            // or KeyNotFoundException is thrown.
            var period = value.GetPeriod(@event.PeriodId);
            // NextActionNumber is CurrentActionNumber + 1, and InsertGameAction increments that
            // counter. Inserts are therefore numbered 1, 2, 3… in arrival order, whatever position
            // they take in the list.
            var action = new VideoReviewAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, value.NextActionNumber)
            {
                ReviewableActionId = @event.ReviewableActionId,
                VideoReviewType = @event.VideoReviewType,
                TeamId = @event.TeamId,
                VideoReviewActionType = @event.VideoReviewActionType,
                VideoReviewOutcome = @event.VideoReviewOutcome,
                IsConfirmed = @event.IsConfirmed,
            };
            action.UpdateUserFlag(@event.IsUserFlagged);
            // A null InsertPosition appends at the end. previousActionId comes back null when the
            // new action lands first in the log.
            var newAction = value.InsertGameAction(@event.InsertPosition, action, out var previousActionId);
            this.RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, newAction, @event.UtcEventTime, true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, value.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, value);
        }

        /// <summary>
        /// Raises only on a transition, e.g. from no flagged actions to one. Staying flagged, or
        /// staying clear, raises nothing.
        /// </summary>
        private void HandleFlaggedAction(string fixtureId, Guid correlationId, ActionLogValue value)
        {
            if (value.HandleActionLogHasFlaggedActionsChanged(out var status))
            {
                RaiseActionLogHasFlaggedActionsChanged(fixtureId, correlationId, status);
            }
        }

        /// <summary>
        /// Materialises the sequence once for the validation service and raises a flags update only
        /// when the service returns at least one entry.
        /// </summary>
        private void ValidateActions(string fixtureId, Guid correlationId, IEnumerable<IFlaggableGameAction> actions)
        {
            var flaggableGameAction = validationService.Validate(actions.ToArray());
            if (flaggableGameAction.Any())
            {
                RaiseActionLogActionFlagsUpdated(fixtureId, correlationId, flaggableGameAction);
            }
        }
    }

    /// <summary>
    /// Immutable payload naming the fixture, the correlation id, the affected game action and the
    /// time of the change.
    /// </summary>
    public class ActionLogChangedEventArgs
    {
        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public IGameAction GameAction { get; }
        public DateTime ActionChangedTime { get; }

        public ActionLogChangedEventArgs(string fixtureId, Guid correlationId, IGameAction gameAction, DateTime actionChangedTime)
        {
            this.ActionChangedTime = actionChangedTime;
            this.FixtureId = fixtureId;
            this.CorrelationId = correlationId;
            this.GameAction = gameAction;
        }
    }
}
