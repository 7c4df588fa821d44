/*
 * Projects foul-serve, starting-lineup and video-review events into the action log that this
 * partial aggregator keeps per fixture. Each handler fetches or creates the log for the event's
 * fixture, adds or changes one game action and raises an added or updated notification for it.
 * Handlers that create or retime foul-serve actions, and the one that starts a video review, then
 * rerun validation over all flaggable actions. Every handler calls HandleFlaggedAction on the same
 * log. The foul-serve handlers also copy the new clock, and on creation the period, into the
 * matching foul of the penalty action keyed by the event's AggregateId, and raise a second update
 * for that penalty.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Utils.Extensions;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, Services.IActionService
    {
        /// <summary>
        /// Retimes the end of a foul serve. The clock is stored in two places, the serve-end action
        /// and the foul entry inside the penalty action, so both are rewritten and each raises its
        /// own update.
        /// </summary>
        private void HandleEvent(FoulServeEndGameClockUpdatedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<FoulServeEndAction>(@event.FoulServeEndId, a =>
            {
                a.GameClock = @event.GameClock;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            // Validation covers every flaggable action in the log, not just this one, and runs
            // after the clock change so that the flagged-action handling below reads the updated
            // state.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            // Here the event's AggregateId identifies the penalty action, while the serve action
            // above was keyed by FoulServeEndId.
            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeEndId == @event.FoulServeEndId);
                // If no foul in the penalty carries this serve-end id, the penalty is left as it
                // was, but the update at the end is still raised.
                if (foul != null)
                {
                    foul.EndServeGameClock = @event.GameClock;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);
        }

        /// <summary>
        /// The period is looked up once so that its sequence number, number and type can be stamped
        /// on the new action, and NextActionNumber gives the action its number.
        /// </summary>
        private void HandleEvent(FoulServeStartedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);

            // InsertGameAction places the action at the position given by the event and returns,
            // through the out argument, the id of the action now before it, which the notification
            // passes on so listeners can place it.
            var action = actionLog.InsertGameAction(@event.ActionRelativePosition, new FoulServeStartAction(@event.FoulServeStartId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber) { PenaltyId = @event.PenaltyId, PlayerId = @event.PlayerId, TeamId = @event.TeamId, FoulType = @event.FoulType }, out var previousActionId);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, false);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeStartId == @event.FoulServeStartId);
                if (foul != null)
                {
                    foul.StartServeGameClock = @event.GameClock;
                    // Only the start and insert handlers record the period on the foul; the edit
                    // and clock-update handlers further down change the clock alone.
                    foul.StartServePeriodId = @event.PeriodId;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);
        }

        /// <summary>
        /// Same as the started handler, except that the position comes from InsertPosition and the
        /// user flag from the event is applied before the added notification, so the raised action
        /// already carries it.
        /// </summary>
        private void HandleEvent(FoulServeStartInsertedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);

            var action = actionLog.InsertGameAction(@event.InsertPosition, new FoulServeStartAction(@event.FoulServeStartId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber) { PenaltyId = @event.PenaltyId, PlayerId = @event.PlayerId, TeamId = @event.TeamId, FoulType = @event.FoulType }, out var previousActionId);
            action.UpdateUserFlag(@event.IsUserFlagged);
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, false);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeStartId == @event.FoulServeStartId);
                if (foul != null)
                {
                    foul.StartServeGameClock = @event.GameClock;
                    foul.StartServePeriodId = @event.PeriodId;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);
        }

        /// <summary>
        /// Changes the clock and the user flag of an existing serve-start action in one update; its
        /// period stays as set when it was created.
        /// </summary>
        private void HandleEvent(FoulServeStartEditedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<FoulServeStartAction>(@event.FoulServeStartId, a =>
            {
                a.GameClock = @event.GameClock;
                a.UpdateUserFlag(@event.IsUserFlagged);
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeStartId == @event.FoulServeStartId);
                if (foul != null)
                {
                    // The foul in the penalty is matched by FoulServeStartId; only its start clock
                    // follows the edit, and the user flag stays on the serve action.
                    foul.StartServeGameClock = @event.GameClock;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);
        }

        /// <summary>
        /// Clock-only variant of the edit above: the user flag is not touched.
        /// </summary>
        private void HandleEvent(FoulServeStartGameClockUpdatedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<FoulServeStartAction>(@event.FoulServeStartId, a =>
            {
                a.GameClock = @event.GameClock;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, action =>
            {
                var foul = action.Fouls.FirstOrDefault(x => x.FoulServeStartId == @event.FoulServeStartId);
                if (foul != null)
                {
                    foul.StartServeGameClock = @event.GameClock;
                }
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);
        }

        /// <summary>
        /// The first lineup event creates the action and later ones overwrite it. Lineups neither
        /// go through validation nor change any penalty.
        /// </summary>
        private void HandleEvent(StartingLineupsSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var startingLineupsAction = actionLog.GetGameActionOrDefault<StartingLineupsAction>(@event.AggregateId);
            if (startingLineupsAction == null)
            {
                // AddFirstGameAction puts the lineups ahead of every other action. The ruleset's
                // period length is turned into a span by Minutes(), so a PeriodLengthMinutes of 20
                // becomes a 20-minute span.
                var action = actionLog.AddFirstGameAction(new StartingLineupsAction(@event.AggregateId, actionLog.Ruleset.PeriodLengthMinutes.Minutes(), actionLog.NextActionNumber)
                {
                    TeamOneLineupPlayerIds = @event.TeamOneLineup,
                    TeamTwoLineupPlayerIds = @event.TeamTwoLineup
                });
                // A null previous id is raised because nothing comes before the first action.
                RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, null, action, @event.UtcEventTime, false);
                HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
            }
            else
            {
                // The existing action is changed in place rather than through UpdateGameAction;
                // both team lineups are replaced, not merged.
                startingLineupsAction.TeamOneLineupPlayerIds = @event.TeamOneLineup;
                startingLineupsAction.TeamTwoLineupPlayerIds = @event.TeamTwoLineup;
                RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, startingLineupsAction, @event.UtcEventTime);
                HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
            }
        }

        /// <summary>
        /// Creates the video-review action, keyed by the event's AggregateId, at the position the
        /// event gives, then validates and handles flags like the foul-serve creation handlers.
        /// </summary>
        private void HandleEvent(VideoReviewStartedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);
            var action = actionLog.InsertGameAction(
                @event.ActionRelativePosition, 
                new VideoReviewAction(@event.AggregateId, @event.PeriodId, @event.GameClock, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber), 
                out var previousActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, false);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<Actions.Interfaces.IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Links the review to the action under review by id. Unlike creation, this and the
        /// following two review handlers do not rerun validation.
        /// </summary>
        private void HandleEvent(VideoReviewReviewableActionSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<VideoReviewAction>(@event.AggregateId, a =>
            {
                a.ReviewableActionId = @event.ReviewableActionId;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Stores the confirmation result from the event; the value is copied as given, so a later
        /// event can set it back.
        /// </summary>
        private void HandleEvent(VideoReviewConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<VideoReviewAction>(@event.AggregateId, a =>
            {
                a.IsConfirmed = @event.IsConfirmed;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Sets the kind of review on the existing action; like the other review setters it raises
        /// only one update and then handles flags.
        /// </summary>
        private void HandleEvent(VideoReviewActionTypeSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLog.UpdateGameAction<VideoReviewAction>(@event.AggregateId, a =>
            {
                a.VideoReviewActionType = @event.VideoReviewActionType;
            });
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
    }
}
