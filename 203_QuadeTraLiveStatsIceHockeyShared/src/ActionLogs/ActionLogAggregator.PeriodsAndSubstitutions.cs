/*
 * Applies period, substitution, penalty-shot and older video-review and deletion events to a
 * fixture's action log read model. Each handler gets or creates the log for the event's fixture,
 * changes it through UpdateGameAction, InsertGameAction or RemoveGameAction, and then raises an
 * updated, added-after or deleted notification carrying the event's correlation id and UTC time.
 * Handlers that insert, edit or remove actions then run ValidateActions over the log's flaggable
 * actions, and every handler finishes with HandleFlaggedAction. The change notification is always
 * raised before validation and flag handling, so those steps work on the log as already changed.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution;
using QuadeTra.LiveStats.IceHockey.Domain.Events.Common;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        /// <summary>
        /// Stamps the start time on an action that already exists in the log, found by the event's
        /// GameActionId rather than its AggregateId. The period itself is looked up by AggregateId,
        /// so the aggregate id of this event is the period's id.
        /// </summary>
        private void HandleEvent(PeriodStartedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var periodStartGameAction = actionLog.UpdateGameAction<IGameAction>(@event.GameActionId, action =>
            {
                action.PeriodStart = @event.UtcEventTime;

                // GameStart is set only for the period with sequence number 1. For example, when
                // sequence 1 starts, both PeriodStart and GameStart get the event time. When
                // sequence 2 starts, only PeriodStart changes.
                if (actionLog.GetPeriod(@event.AggregateId).SequenceNumber == 1)
                {
                    action.GameStart = @event.UtcEventTime;
                }
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, periodStartGameAction, @event.UtcEventTime);
        }

        /// <summary>
        /// Finds the PeriodEndAction by the period's aggregate id. That lookup works because
        /// PeriodEndedEvent inserts that action using the period id as its own id.
        /// </summary>
        private void HandleEvent(PeriodConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            // No ValidateActions call follows, because only a timestamp changes here. The set of
            // actions is the same.
            var gameAction = actionLog.UpdateGameAction<PeriodEndAction>(@event.AggregateId, action =>
            {
                action.PeriodConfirm = @event.UtcEventTime;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Inserts the end-of-period marker at the position the event gives. InsertGameAction
        /// reports, through previousGameActionId, which action the new one now follows. That id
        /// lets the added-after notification place the marker for its receivers.
        /// </summary>
        private void HandleEvent(PeriodEndedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var period = actionLog.GetPeriod(@event.AggregateId);

            // The period aggregate id is passed as both the action id and the period id. This is
            // why PeriodConfirmedEvent can later update the action with the same key. The action
            // number is read from NextActionNumber before insertion.
            var newGameAction = actionLog.InsertGameAction(@event.ActionRelativePosition,
                                                           new PeriodEndAction(@event.AggregateId,
                                                                               @event.AggregateId,
                                                                               @event.GameClock,
                                                                               period.SequenceNumber,
                                                                               period.Number,
                                                                               period.PeriodType,
                                                                               actionLog.NextActionNumber)
                                                           {
                                                               PeriodEnd = @event.UtcEventTime
                                                           }, out var previousGameActionId);

            // The final argument is false here and for PlayerSubstitutedEvent. In this file, only
            // SubstitutionInsertedEvent passes true.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousGameActionId, newGameAction, @event.UtcEventTime, false);

            // Validation runs after the notification, over every flaggable action, because a newly
            // placed action can change checks on the actions around it.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// The new SubstitutionAction takes the event's aggregate id as its own id. The period is
        /// looked up by the event's PeriodId instead. The period's sequence number, number and type
        /// are copied into the action when it is created.
        /// </summary>
        private void HandleEvent(PlayerSubstitutedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var period = actionLog.GetPeriod(@event.PeriodId);

            // No user flag is applied in this path. SubstitutionInsertedEvent is the insertion
            // path that sets one.
            var newGameAction = actionLog.InsertGameAction(@event.ActionRelativePosition,
                                                           new SubstitutionAction(@event.AggregateId,
                                                                                  @event.PeriodId,
                                                                                  @event.GameClock,
                                                                                  @event.TeamId,
                                                                                  period.SequenceNumber,
                                                                                  period.Number,
                                                                                  period.PeriodType,
                                                                                  actionLog.NextActionNumber)
                                                           {
                                                               SubstitutionType = @event.SubstitutionType,
                                                               PlayerOut = @event.PlayerOut,
                                                               PlayerIn = @event.PlayerIn
                                                           }, out var previousGameActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousGameActionId, newGameAction, @event.UtcEventTime, false);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Overwrites every editable substitution field, including the user flag, on the action
        /// keyed by the aggregate id. The period id, sequence number, period number, period type
        /// and action number are left as they were.
        /// </summary>
        private void HandleEvent(SubstitutionEditedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = actionLog.UpdateGameAction<SubstitutionAction>(@event.AggregateId, action =>
            {
                action.GameClock = @event.GameClock;
                action.TeamId = @event.TeamId;
                action.SubstitutionType = @event.SubstitutionType;
                action.PlayerOut = @event.PlayerOut;
                action.PlayerIn = @event.PlayerIn;
                action.UpdateUserFlag(@event.IsUserFlagged);
            });
            
            // The update is raised first. Then the whole log is validated again, because a changed
            // clock, team or player can add or clear flags on this action and on others.
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Builds the action before inserting it so that the user flag is already set when the
        /// action enters the log. As a result, the added-after notification and the validation that
        /// follows both see the flag.
        /// </summary>
        private void HandleEvent(SubstitutionInsertedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var period = actionLog.GetPeriod(@event.PeriodId);
            
            var newAction = new SubstitutionAction(@event.AggregateId,
                                           @event.PeriodId,
                                           @event.GameClock,
                                           @event.TeamId,
                                           period.SequenceNumber,
                                           period.Number,
                                           period.PeriodType,
                                           actionLog.NextActionNumber)
            {
                SubstitutionType = @event.SubstitutionType,
                PlayerOut = @event.PlayerOut,
                PlayerIn = @event.PlayerIn,
            };
            
            newAction.UpdateUserFlag(@event.IsUserFlagged);

            // This event gives its position as InsertPosition, whereas the live handlers use
            // ActionRelativePosition. The previous action id comes back the same way in both
            // cases.
            var newGameAction = actionLog.InsertGameAction(@event.InsertPosition, newAction, out var previousGameActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousGameActionId, newGameAction, @event.UtcEventTime, true);
            
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Records a video review outcome on any action that implements IReviewableGameAction. Only
        /// a review field changes, so validation is skipped and flag handling alone runs
        /// afterwards.
        /// </summary>
        [Obsolete]
        private void HandleEvent(GameActionVideoReviewOutcomeSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var reviewedGameAction = actionLog.UpdateGameAction<IReviewableGameAction>(@event.AggregateId, action =>
            {
                action.VideoReviewOutcome = @event.VideoReviewOutcome;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, reviewedGameAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Links the action to its video review by storing the review action id from the event. The
        /// update is raised in the same way as an outcome change.
        /// </summary>
        [Obsolete]
        private void HandleEvent(GameActionPutUnderReviewEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var reviewedGameAction = actionLog.UpdateGameAction<IReviewableGameAction>(@event.AggregateId, action =>
            {
                action.VideoReviewActionId = @event.VideoReviewActionId;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, reviewedGameAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Cancelling copies both the outcome and the review action id from the event. The two
        /// fields therefore take whatever values the cancel event carries.
        /// </summary>
        [Obsolete]
        private void HandleEvent(GameActionVideoReviewCancelledEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var reviewedGameAction = actionLog.UpdateGameAction<IReviewableGameAction>(@event.AggregateId, action =>
            {
                action.VideoReviewOutcome = @event.VideoReviewOutcome;
                action.VideoReviewActionId = @event.VideoReviewActionId;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, reviewedGameAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Deletes an action outright. The cast assumes the action implements IFlaggableGameAction;
        /// any other action type throws InvalidCastException here, before anything is removed.
        /// Flags are cleared before removal, so the deleted action carries no flags in the deleted
        /// notification.
        /// </summary>
        [Obsolete]
        private void HandleEvent(GameActionCancelledAndDeletedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            // The local reference stays usable after removal. Its Id and Type are still read below
            // to find dependent actions.
            var gameAction = actionLog.GetGameAction(@event.AggregateId);

            ((IFlaggableGameAction) gameAction).Flags.Clear();
            actionLog.RemoveGameAction(gameAction.Id);

            RaiseGameActionDeleted(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            // A deleted penalty can leave FoulServeEnd actions that point to it through PenaltyId.
            // Each of these is cleared and removed, and each removal repeats the deleted
            // notification, validation and flag handling on its own.
            if (gameAction.Type == Domain.Shared.Enums.ActionType.Penalty)
            {
                // remove the linked FoulServeEnd game action as well if exists
                foreach (var waitingQueueGameAction in actionLog.GetGameActions<FoulServeEndAction>().Where(x => x.PenaltyId == gameAction.Id))
                {
                    ((IFlaggableGameAction)waitingQueueGameAction).Flags.Clear();
                    actionLog.RemoveGameAction(waitingQueueGameAction.Id);

                    RaiseGameActionDeleted(@event.FixtureId, @event.Metadata.CorrelationId, waitingQueueGameAction, @event.UtcEventTime);

                    ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

                    HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
                }
            }
        }

        /// <summary>
        /// Removes the foul-serve-start action named by FoulServeStartId. It then updates the
        /// penalty whose id is the event's aggregate id, so both ids must be present in the log.
        /// </summary>
        [Obsolete]
        private void HandleEvent(FoulServeStartDeletedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = actionLog.GetGameAction(@event.FoulServeStartId);
            actionLog.RemoveGameAction(gameAction.Id);

            RaiseGameActionDeleted(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            // remove FoulServeStart from a penalty
            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId,
                                                                          x =>
                                                                          {
                                                                              // Only the first foul that refers to this start
                                                                              // action is changed. It takes its start clock and
                                                                              // start period from the event in place of the
                                                                              // removed action.
                                                                              var foul = x.Fouls.FirstOrDefault(f => f.FoulServeStartId == @event.FoulServeStartId);

                                                                              // If no foul matches, the penalty stays unchanged.
                                                                              // The update notification and flag handling still
                                                                              // run for it.
                                                                              if (foul != null)
                                                                              {
                                                                                  foul.StartServeGameClock = @event.GameClock;
                                                                                  foul.StartServePeriodId = @event.PeriodId;
                                                                              }
                                                                          });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Works like the serve-start deletion, but for the serve end. The removed end action's
        /// clock, period and served state are copied onto the matching foul in the penalty keyed by
        /// the aggregate id.
        /// </summary>
        [Obsolete]
        private void HandleEvent(FoulServeEndDeletedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = actionLog.GetGameAction(@event.FoulServeEndId);
            actionLog.RemoveGameAction(gameAction.Id);

            RaiseGameActionDeleted(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);

            // remove FoulServeEnd from a penalty
            var penaltyAction = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId,
                                                                          x =>
                                                                          {
                                                                              var foul = x.Fouls.FirstOrDefault(f => f.FoulServeEndId == @event.FoulServeEndId);

                                                                              if (foul != null)
                                                                              {
                                                                                  foul.EndServeGameClock = @event.GameClock;
                                                                                  foul.EndServePeriodId = @event.PeriodId;
                                                                                  // HasBeenServed comes from the event, not from the
                                                                                  // removed action. The foul's served state is
                                                                                  // therefore whatever the deleting event reports.
                                                                                  foul.HasBeenServed = @event.HasBeenServed;
                                                                              }
                                                                          });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, penaltyAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Marks a penalty shot's goal as confirmed. The flag is only ever set to true here, so a
        /// repeated event leaves the same state but still raises another update. Validation is
        /// skipped because only this field changes.
        /// </summary>
        private void HandleEvent(PenaltyShotGoalConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameAction = actionLog.UpdateGameAction<PenaltyShotAction>(@event.AggregateId, action =>
            {
                action.IsGoalConfirmed = true;
            });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, gameAction, @event.UtcEventTime);

            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
    }
}
