/*
 * Applies play-update, line-of-scrimmage, flag-cleared, review and period-end events to the
 * fixture's action-log read model. Each handler fetches or creates the fixture's aggregated value
 * and changes the play or game action named by the event's aggregate id. It then raises
 * notifications in one of three ways: RaisePlayUpdated for play fields, NotifyGameActionUpdated
 * for one edited review action, or a changes tracker built from the event and flushed through
 * RaiseChanges for batches of new or updated actions. Play edits are copied onto the play's
 * starting action (yard line, and for snaps and kickoffs also team), so the play and its opening
 * action agree.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    /// <summary>
    /// Maintains an <see cref="ActionLogValue"/> read-model instance.
    /// </summary>
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>,
        IActionService,
        IPlayService,
        IDriveService,
        IActionLogChangesNotifier
    {
        /// <summary>
        /// Clears the flag marker on an earlier play and only raises a play update; unlike the
        /// other play handlers, no play end or flags are re-derived here.
        /// </summary>
        private void HandleEvent(FlagThrownClearedEvent @event)
        {
            // Very odd event calling backwards into a previous play that has already equalled..
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.AggregateId);
            play.FlagThrown = false;

            RaisePlayUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
        }

        private void HandleEvent(PlayUpdatedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.AggregateId);
            play.TeamId = @event.TeamId;
            play.LineOfScrimmage = @event.LineOfScrimmage;
            play.FirstDownLine = @event.FirstDownLine;
            play.DownNumber = @event.DownNumber;

            var startGameAction = value.GetGameAction(play.StartingGameActionId);
            var changesTracker = CreateChangesTracker(@event);

            // Only snap and kickoff starting actions receive the new team and yard line; any other
            // kind of start action is left as it is and is not reported as updated.
            if (startGameAction is SnapAction snapAction)
            {
                snapAction.TeamId = @event.TeamId;
                snapAction.YardLine = @event.LineOfScrimmage;
                changesTracker.AddUpdatedActions(startGameAction);
            }
            else if (startGameAction is KickoffAction kickoffAction)
            {
                kickoffAction.TeamId = @event.TeamId;
                kickoffAction.YardLine = @event.LineOfScrimmage;
                changesTracker.AddUpdatedActions(startGameAction);
            }

            // Runs before the raises below, so the play update and the tracked changes carry
            // whatever end and flag state it re-derives.
            UpdatePlayEndAndFlags(value, play.Id, changesTracker);
            RaisePlayUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
            RaiseChanges(value, changesTracker);

            // For the opening play of a drive, the drive's start yard line follows the play's new
            // line of scrimmage, and a separate drive update is raised.
            if (play.IsFirstInDrive)
            {
                var drive = value.GetDrive(play.DriveId);
                drive.StartYardLine = play.LineOfScrimmage; // Not sure if this is needed anymore
                RaiseDriveUpdated(value.FixtureId, @event.Metadata.CorrelationId, drive);
            }
        }

        /// <summary>
        /// Moves a play's line of scrimmage, syncs the starting action's yard line, and may
        /// re-derive the previous play's end spot.
        /// </summary>
        private void HandleEvent(LineOfScrimmageSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.AggregateId);
            var startAction = value.GetGameAction(play.StartingGameActionId);
            play.LineOfScrimmage = @event.LineOfScrimmage;

            var changesTracker = CreateChangesTracker(@event);

            // Any start action implementing IActionWithYardLine is synced here, not just snaps and
            // kickoffs as in the PlayUpdatedEvent handler; the team is not touched.
            if (startAction is IActionWithYardLine posAction)
            {
                play.LineOfScrimmage = @event.LineOfScrimmage;
                posAction.YardLine = @event.LineOfScrimmage;
                changesTracker.AddUpdatedActions(startAction);
            }

            // Only punt and field goal snaps move the previous play's end spot. The new
            // line is taken as where the previous play finished, and that is re-derived only when
            // its stored next-play line differs.
            if (startAction is SnapAction startSnapAction && startSnapAction.Formation.In(SnapFormation.Punt, SnapFormation.FieldGoal) 
                    && value.TryGetPreviousPlay(play.Id, out var previousPlay))
            {
                // Update the End spot of the previous play, using the cross logic
                // (This should really only be hit if the preceding play didn't specify the position of its end spot, but we should
                // check for changes here anyway)
                if (previousPlay.NextPlayDefinition?.LineOfScrimmage != @event.LineOfScrimmage)
                {
                    // Example: if the previous play's stored next-play line is 35 and the event
                    // sets 40, the definition is rebuilt from 40, that play is re-notified and its
                    // flags re-run; if both are 40, nothing is raised for the previous play.
                    previousPlay.NextPlayDefinition = _playEndService.UpdatePlayDefinition(previousPlay.NextPlayDefinition, @event.LineOfScrimmage);
                    RaisePlayUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, previousPlay);
                    changesTracker.AddUpdatedActions(_gameActionAndPlayFlagger.UpdatePlayFlags(previousPlay.Id, CreateFlaggerMetadata(value)).ToArray());
                }
            }

            // The current play is re-notified and its flags re-run whether or not the previous
            // play changed.
            RaisePlayUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
            changesTracker.AddUpdatedActions(_gameActionAndPlayFlagger.UpdatePlayFlags(play.Id, CreateFlaggerMetadata(value)).ToArray());

            RaiseChanges(value, changesTracker);
        }

        /// <summary>
        /// Builds a review action tied to the event's drive and play, inserts it after
        /// PreviousActionId in log order, and reports it through the tracker as a new action.
        /// </summary>
        private void HandleEvent(ReviewAddedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var reviewAction = new ReviewAction(@event.AggregateId, @event.DriveId, @event.PlayId)
            {
                Reason = @event.Reason,
                Decision = @event.Decision,
                OverturnedPlayByPlayMessage = @event.OverturnedPlayByPlayMessage,
                Period = @event.Period
            };
            value.AddGameActionAfter(@event.PreviousActionId, reviewAction);
            var changesTracker = CreateChangesTracker(@event).AddNewActions(reviewAction);
            RaiseChanges(value, changesTracker);
        }

        /// <summary>
        /// Edits the existing review action in place and notifies only that action, without a
        /// changes tracker.
        /// </summary>
        private void HandleEvent(ReviewDecisionSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var reviewAction = value.GetGameAction<ReviewAction>(@event.AggregateId);
            reviewAction.Decision = @event.Decision;
            NotifyGameActionUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, reviewAction);
        }

        private void HandleEvent(ReviewReasonSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var reviewAction = value.GetGameAction<ReviewAction>(@event.AggregateId);
            reviewAction.Reason = @event.Reason;
            reviewAction.OverturnedPlayByPlayMessage = @event.OverturnedPlayByPlayMessage;
            NotifyGameActionUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, reviewAction);
        }

        private void HandleEvent(PeriodEndedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            // Only the last play, if there is one, gets its end game clock set to zero; with no
            // plays, nothing is raised.
            var pendingPlay = value.GetLastPlayOrDefault();
            if (pendingPlay != null)
            {
                pendingPlay.EndGameClockMs = 0;
                RaisePlayUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, pendingPlay);
            }
        }
    }
}
