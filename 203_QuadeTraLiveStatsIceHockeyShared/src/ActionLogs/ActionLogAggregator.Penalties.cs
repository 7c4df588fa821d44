/*
 * Projects face-off, penalty, delayed-penalty and goal events onto a fixture's action log read
 * model. Each handler gets or creates the fixture's log, then either inserts a new action at a
 * position the event gives or changes an existing action through UpdateGameAction. It then raises
 * an added or updated notification carrying the event's correlation id and UTC time. Handlers that
 * add an action, or change its clock, team or fouls, next run ValidateActions over every flaggable
 * action. Every handler finishes with HandleFlaggedAction, so the order is: mutate, notify,
 * validate where needed, then handle flags.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        
        /// <summary>
        /// Only the face-off reason changes here, so the handler skips ValidateActions and goes
        /// straight from the update notification to flag handling.
        /// </summary>
        private void HandleEvent(FaceOffReasonSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            // The action returned by UpdateGameAction, after the lambda has run on it, is the one
            // passed to RaiseGameActionUpdated.
            var action = actionLog.UpdateGameAction<FaceOffAction>(@event.AggregateId, a =>
                {
                    a.Reason = @event.Reason;
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// The period is read before the action is built because the new action is stamped with
        /// that period's sequence number, number and type. It also takes the log's NextActionNumber
        /// as it stands at construction time.
        /// </summary>
        private void HandleEvent(DelayedPenaltyCalledEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);

            // InsertGameAction places the action at the event's ActionRelativePosition and
            // reports, through previousActionId, the action it now follows. That id goes into the
            // added-after notification so consumers can place the new entry.
            var delayedPenalty = actionLog.InsertGameAction(@event.ActionRelativePosition, new DelayedPenaltyAction(@event.AggregateId, @event.PeriodId, @event.GameClock, @event.TeamId, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber), out var previousActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, delayedPenalty, @event.UtcEventTime);
            // Validation covers every IFlaggableGameAction in the log, not only the new one, and
            // runs after the added notification has been raised.
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        private void HandleEvent(DelayedPenaltyEditedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<DelayedPenaltyAction>(@event.AggregateId, a =>
                {
                    a.GameClock = @event.GameClock;
                    a.TeamId = @event.TeamId;
                    // The user flag is set inside the same update lambda, so the single updated
                    // notification already carries the new flag together with the new clock and
                    // team.
                    a.UpdateUserFlag(@event.IsUserFlagged);
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
        
        /// <summary>
        /// This differs from DelayedPenaltyCalledEvent in three ways: the action is built before
        /// insertion, it is positioned by InsertPosition, and its notification is marked
        /// isInserted.
        /// </summary>
        private void HandleEvent(DelayedPenaltyInsertedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);
            var delayedPenalty = new DelayedPenaltyAction(@event.AggregateId, @event.PeriodId, @event.GameClock, @event.TeamId, period.SequenceNumber, period.Number, period.PeriodType, actionLog.NextActionNumber);
            // The flag is set before InsertGameAction, so the action enters the log already
            // flagged and the added notification reflects it.
            delayedPenalty.UpdateUserFlag(@event.IsUserFlagged);
            var action = actionLog.InsertGameAction(@event.InsertPosition, delayedPenalty, out var previousActionId);

            // isInserted: true is the only difference from the notification raised for a called
            // delayed penalty.
            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, isInserted: true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
        
        /// <summary>
        /// No team and no fouls are passed when a penalty is called. Fouls are set later by
        /// PenaltyConfirmedEvent or PenaltyEditedEvent.
        /// </summary>
        private void HandleEvent(PenaltyCalledEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);

            var penalty = actionLog.InsertGameAction(@event.ActionRelativePosition, new PenaltyAction(
                @event.AggregateId,
                @event.PeriodId,
                @event.GameClock,
                period.SequenceNumber,
                period.Number,
                period.PeriodType,
                actionLog.NextActionNumber), out var previousActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, penalty, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
        
        private void HandleEvent(PenaltyConfirmedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, a =>
                {
                    // Each foul goes through Copy() into a fresh array from ToArray, so the
                    // action's array is never the event's own array.
                    a.Fouls = @event.Fouls.Select(x => x.Copy()).ToArray();
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Besides updating the penalty itself, this keeps the serve-start and serve-end actions
        /// that each foul points to in line with the edited foul.
        /// </summary>
        private void HandleEvent(PenaltyEditedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, a =>
                {
                    a.GameClock = @event.GameClock;
                    a.Fouls = @event.Fouls.Select(x => x.Copy()).ToArray();
                    a.UpdateUserFlag(@event.IsUserFlagged);
                });

            // The loop walks the event's fouls rather than the copies stored on the penalty. A
            // foul whose FoulServeEndId or FoulServeStartId matches no action of that type gets
            // null from GetGameActionOrDefault, and that side is skipped.
            foreach (var foul in @event.Fouls)
            {
                var foulServeEnd = actionLog.GetGameActionOrDefault<FoulServeEndAction>(foul.FoulServeEndId);
                if (foulServeEnd != null)
                {
                    // changed makes sure a serve action gets at most one update notification, and
                    // none if all three fields already match. For example, if only the team
                    // differs, exactly one notification is raised for this serve end.
                    var changed = false;
                    // A null ServedByPlayerId leaves the current player in place, whereas team and
                    // foul type are overwritten whenever they differ.
                    if (foul.ServedByPlayerId.HasValue && foulServeEnd.PlayerId != foul.ServedByPlayerId.Value)
                    {
                        foulServeEnd.PlayerId = foul.ServedByPlayerId.Value;
                        changed = true;
                    }

                    if (foulServeEnd.TeamId != foul.TeamId)
                    {
                        foulServeEnd.TeamId = foul.TeamId;
                        changed = true;
                    }

                    if (foulServeEnd.FoulType != foul.FoulType)
                    {
                        foulServeEnd.FoulType = foul.FoulType;
                        changed = true;
                    }
                    
                    if (changed)
                    {
                        RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, foulServeEnd, @event.UtcEventTime);
                    }
                }
                
                // The same three-field sync is applied to the serve-start action, with its own
                // changed flag and notification.
                var foulServeStart = actionLog.GetGameActionOrDefault<FoulServeStartAction>(foul.FoulServeStartId);
                if (foulServeStart != null)
                {
                    var changed = false;
                    if (foul.ServedByPlayerId.HasValue && foulServeStart.PlayerId != foul.ServedByPlayerId.Value)
                    {
                        foulServeStart.PlayerId = foul.ServedByPlayerId.Value;
                        changed = true;
                    }

                    if (foulServeStart.TeamId != foul.TeamId)
                    {
                        foulServeStart.TeamId = foul.TeamId;
                        changed = true;
                    }

                    if (foulServeStart.FoulType != foul.FoulType)
                    {
                        foulServeStart.FoulType = foul.FoulType;
                        changed = true;
                    }
                    
                    if (changed)
                    {
                        RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, foulServeStart, @event.UtcEventTime);
                    }
                }
            }

            // The penalty's own update notification is raised after any serve-action
            // notifications, and validation and flag handling run only after all of them.
            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
        
        /// <summary>
        /// Unlike PenaltyCalledEvent, an inserted penalty gets its copied fouls at construction
        /// through the initializer. Its user flag is also set before it enters the log.
        /// </summary>
        private void HandleEvent(PenaltyInsertedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);
            var penalty = new PenaltyAction(
                @event.AggregateId,
                @event.PeriodId,
                @event.GameClock,
                period.SequenceNumber,
                period.Number,
                period.PeriodType,
                actionLog.NextActionNumber)
            {
                Fouls = @event.Fouls.Select(x => x.Copy()).ToArray()
            };

            penalty.UpdateUserFlag(@event.IsUserFlagged);
            var action = actionLog.InsertGameAction(@event.InsertPosition, penalty, out var previousActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, action, @event.UtcEventTime, isInserted: true);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// Only the linked penalty-shot id is stored, so no validation runs before flag handling.
        /// </summary>
        private void HandleEvent(PenaltyLinkedToPenaltyShotEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<PenaltyAction>(@event.AggregateId, a =>
                {
                    a.LinkedPenaltyShotId = @event.PenaltyShotId;
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// A goal also records its location and the log's CurrentLeftTeamId as it stands when this
        /// event is handled, alongside the usual period stamps and next action number.
        /// </summary>
        private void HandleEvent(GoalScoredEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var period = actionLog.GetPeriod(@event.PeriodId);

            var goal = actionLog.InsertGameAction(@event.ActionRelativePosition, new GoalAction(
                @event.AggregateId,
                @event.Location,
                @event.PeriodId,
                @event.GameClock,
                @event.TeamId,
                period.SequenceNumber,
                period.Number,
                period.PeriodType,
                actionLog.NextActionNumber,
                actionLog.CurrentLeftTeamId), out var previousActionId);

            RaiseGameActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, previousActionId, goal, @event.UtcEventTime);
            ValidateActions(@event.FixtureId, @event.Metadata.CorrelationId, actionLog.GetGameActions<IFlaggableGameAction>());
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
        
        /// <summary>
        /// The scoring player is assigned to an already inserted goal. Only PlayerId changes, and
        /// validation is skipped.
        /// </summary>
        private void HandleEvent(GoalScoringPlayerAssignedEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<GoalAction>(@event.AggregateId, a =>
                {
                    a.PlayerId = @event.ScoringPlayerId;
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }

        /// <summary>
        /// The goal's location is overwritten with the event's value, followed by one update
        /// notification and flag handling.
        /// </summary>
        private void HandleEvent(GoalScoringPlayerLocationSetEvent @event)
        {
            var actionLog = GetOrCreateAggregatedValue(@event.FixtureId);
            var action = actionLog.UpdateGameAction<GoalAction>(@event.AggregateId, a =>
                {
                    a.Location = @event.Location;
                });

            RaiseGameActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, action, @event.UtcEventTime);
            HandleFlaggedAction(@event.FixtureId, @event.Metadata.CorrelationId, actionLog);
        }
    }
}
