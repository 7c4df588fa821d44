/*
 * Applies fumble, out-of-bounds, lateral, touchdown, end-of-play, safety, field-goal and penalty
 * events to the action log that the aggregator keeps for each fixture. Every handler first fetches
 * the fixture's aggregated value. It then either inserts a new action after the event's previous
 * action, or changes fields on an existing action found by the event's aggregate id. Most handlers
 * then put the touched actions in a changes tracker built from the event, may record an outcome on
 * the preceding action, refresh the play's end and flags, and raise the tracked changes. A few
 * updates that only set a field go through NotifyGameActionUpdated instead. The touchdown, safety
 * and field-goal handlers read their point values from the fixture's league ruleset, chosen by the
 * play's type.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Lateral;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchdown;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.EndOfPlay;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Safety;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties;

using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using System;
using QuadeTra.LiveStats.Aggregation.V2;

using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;


namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService, IActionLogChangesNotifier
    {
        #region Fumble Event handlers
        /// <summary>
        /// Looks up the existing fumble action by the event's aggregate id, changes only its
        /// NoForce value, then refreshes the play's end and flags and raises the fumble as an
        /// updated action.
        /// </summary>
        private void HandleEvent(FumbleNoForceSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var fumbleAction = aggregatedValue.GetGameAction<FumbleAction>(@event.AggregateId);
            fumbleAction.NoForce = @event.NoForce;
            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(fumbleAction);
            UpdatePlayEndAndFlags(aggregatedValue, fumbleAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Records which player forced the fumble, found by the event's aggregate id, and refreshes
        /// the play the same way as the NoForce handler.
        /// </summary>
        private void HandleEvent(FumbleForcedByPlayerAssignedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var fumbleAction = aggregatedValue.GetGameAction<FumbleAction>(@event.AggregateId);
            fumbleAction.ForcedByPlayerId = @event.PlayerId;
            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(fumbleAction);
            UpdatePlayEndAndFlags(aggregatedValue, fumbleAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion

        #region OutOfBounds Event handlers
        /// <summary>
        /// Builds a new out-of-bounds action and inserts it after the event's previous action. When
        /// that previous action is a kickoff, it also works out two alternative spots from the
        /// play's line of scrimmage, and OutOfBoundsKickoffDecisionSetEvent later stores the
        /// decision on the same action. The preceding action's outcome is then set to out of
        /// bounds.
        /// </summary>
        private void HandleEvent(OutOfBoundsAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            // The failed-field-goal flag is taken from the action this one follows and is passed
            // into the constructor, so it is fixed when the action is created.
            var isAfterFailedFieldGoalAttempt = IsActionAfterFailedFieldGoal(aggregatedValue.GetGameAction<GameAction>(@event.PreviousActionId));

            var outOfBoundsAction = new OutOfBoundsAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId, isAfterFailedFieldGoalAttempt)
            {
                Period = @event.Period
            };

            var previousAction = aggregatedValue.GetGameAction(@event.PreviousActionId);
            // The null check means an event whose previous action is not found skips the kickoff
            // branch and gets no kickoff spots.
            if (previousAction != null && previousAction.Type == ActionType.Kickoff)
            {
                outOfBoundsAction.KickoffOutOfBounds = true;

                // The play's TeamId is the side that both spots are measured for, and the
                // ruleset's Field is passed so AddPenaltyYardsCapped can cap the result against
                // the field.
                var play = aggregatedValue.GetPlay(@event.PlayId);
                // Retry kick spot: the line of scrimmage moved by a 5-yard difference credited to
                // the play's own team.
                outOfBoundsAction.RetryKickSpot = play.LineOfScrimmage.AddPenaltyYardsCapped(new YardDifference(5, play.TeamId),
                                                                                             play.TeamId,
                                                                                             leagueRuleset.Field);

                // Spot-the-ball line: the line of scrimmage moved by a 30-yard difference credited
                // to the opposing team, so the two spots are measured in opposite team directions.
                outOfBoundsAction.SpotTheBallYardLine = play.LineOfScrimmage.AddPenaltyYardsCapped(new YardDifference(30, play.TeamId.GetOppositeTeam()),
                                                                                                   play.TeamId,
                                                                                                   leagueRuleset.Field);
            }

            // The action is inserted before the tracker is built and before the previous action's
            // outcome is updated, so the following steps work on a log that already holds it.
            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, outOfBoundsAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(outOfBoundsAction);
            // The action before this one gets its outcome recorded as out of bounds, since going out
            // of bounds ends the run.
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.OutOfBounds, changesTracker);
            // Runs last, after the new action is in the log and the previous action's outcome is
            // set.
            UpdatePlayEndAndFlags(aggregatedValue, outOfBoundsAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Stores the kickoff out-of-bounds decision on the existing action, then refreshes the
        /// play's end and flags and raises the change.
        /// </summary>
        private void HandleEvent(OutOfBoundsKickoffDecisionSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var outOfBoundsAction = aggregatedValue.GetGameAction<OutOfBoundsAction>(@event.AggregateId);
            outOfBoundsAction.Decision = @event.Decision;
            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(outOfBoundsAction);
            UpdatePlayEndAndFlags(aggregatedValue, outOfBoundsAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        /// <summary>
        /// Sets only the tackle value. It goes through NotifyGameActionUpdated with the event's
        /// correlation id and time instead of a changes tracker, so the play's end and flags are
        /// not refreshed here.
        /// </summary>
        private void HandleEvent(OutOfBoundsTackleSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var outOfBoundsAction = aggregatedValue.GetGameAction<OutOfBoundsAction>(@event.AggregateId);
            outOfBoundsAction.Tackle = @event.Tackle;
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, outOfBoundsAction);
        }
        #endregion

        #region Lateral Event handlers
        /// <summary>
        /// Inserts a lateral after the previous action and records Lateral as that action's
        /// outcome. Like the field-goal and penalty-stack additions, it does not refresh the play's
        /// end and flags.
        /// </summary>
        private void HandleEvent(LateralAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var lateralAction = new LateralAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period
            };
            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, lateralAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(lateralAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Lateral, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion

        #region Touchdown Event handlers
        /// <summary>
        /// Scores a touchdown from the ruleset: a Try play gets PatTouchdownPoints and any other
        /// play type gets Touchdown.Points. The scorer is resolved from the previous action and the
        /// event's team before the insert. No outcome is written onto the preceding action.
        /// </summary>
        private void HandleEvent(TouchdownAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var ruleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            var play = aggregatedValue.GetPlay(@event.PlayId);

            // For example, a touchdown on a Try play takes the ruleset's PatTouchdownPoints value,
            // not the regular touchdown value.
            var touchdownPoints = play.PlayType == PlayType.Try
                                    ? ruleset.GameAction.PatTouchdownPoints
                                    : ruleset.GameAction.Touchdown.Points;

            var touchdownAction = new TouchdownAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Points = touchdownPoints,
                PlayerOrTeam = aggregatedValue.GetPlayerOrTeamForTouchdown(@event.PreviousActionId, @event.TeamId),
                Period = @event.Period
            };
            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, touchdownAction);
            var changesTracker = CreateChangesTracker(@event).AddNewActions(touchdownAction);
            UpdatePlayEndAndFlags(aggregatedValue, touchdownAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion

        #region EndOfPlay Event handlers
        /// <summary>
        /// Adds the end-of-play marker after the previous action. Its failed-field-goal flag comes
        /// from that previous action, and that action's outcome becomes EndOfPlay before the play's
        /// end and flags are refreshed.
        /// </summary>
        private void HandleEvent(EndOfPlayAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var isAfterFailedFieldGoalAttempt = IsActionAfterFailedFieldGoal(aggregatedValue.GetGameAction<GameAction>(@event.PreviousActionId));

            var endOfPlayAction = new EndOfPlayAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId, isAfterFailedFieldGoalAttempt)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, endOfPlayAction);
            var changeTracker = CreateChangesTracker(@event).AddNewActions(endOfPlayAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.EndOfPlay, changeTracker);
            
            UpdatePlayEndAndFlags(aggregatedValue, endOfPlayAction.PlayId, changeTracker);
            RaiseChanges(aggregatedValue, changeTracker);
        }
        #endregion

        #region Safety Event handlers
        /// <summary>
        /// Scores a safety: a Try play uses PatSafetyPoints and other play types use Safety.Points.
        /// As with the touchdown, the preceding action's outcome is left unchanged.
        /// </summary>
        private void HandleEvent(SafetyAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var ruleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            var play = aggregatedValue.GetPlay(@event.PlayId);

            var safetyPoints = play.PlayType == PlayType.Try
                                    ? ruleset.GameAction.PatSafetyPoints
                                    : ruleset.GameAction.Safety.Points;

            var safetyAction = new SafetyAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Points = safetyPoints,
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, safetyAction);
            // Unlike the touchdown, the scorer is resolved after the insert and from the safety
            // action's own id, not from the previous action's id.
            safetyAction.PlayerOrTeam = aggregatedValue.GetPlayerOrTeamForSafety(@event.AggregateId);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(safetyAction);
            UpdatePlayEndAndFlags(aggregatedValue, safetyAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion

        #region FieldGoal Event handlers
        /// <summary>
        /// Adds a field-goal action after the previous action and records FieldGoal as that
        /// action's outcome. The team comes from the play rather than from the event. The play's
        /// end and flags are not refreshed here; that happens when the result, kick area or other
        /// fields are set later.
        /// </summary>
        private void HandleEvent(FieldGoalAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var ruleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            var play = aggregatedValue.GetPlay(@event.PlayId);
            // Only a snap play scores field-goal points; any other play type, such as a
            // point-after-touchdown kick, scores the PAT kick points.
            var fieldGoalPoints = play.PlayType == PlayType.Snap
                                    ? ruleset.GameAction.FieldGoal.Points
                                    : ruleset.GameAction.PatKickPoints;

            // The action's team is taken from play.TeamId, so the event's own team id is not used
            // for field goals.
            var fieldGoalAction = new FieldGoalAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Points = fieldGoalPoints,
                Period = @event.Period
            };
            // The "as" cast yields null when the previous action is not a snap, so the kicker is
            // copied only from a snap and PlayerOrTeam is otherwise left unset.
            var snapAction = aggregatedValue.GetGameAction<GameAction>(@event.PreviousActionId) as SnapAction;
            if(snapAction != null)
            {
                fieldGoalAction.PlayerOrTeam = snapAction.Kicker;
            }

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, fieldGoalAction);
            var changesTracker = CreateChangesTracker(@event).AddNewActions(fieldGoalAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.FieldGoal, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Stores the field-goal result on the existing action, then refreshes the play's end and
        /// flags so they reflect it.
        /// </summary>
        private void HandleEvent(FieldGoalResultSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var fieldGoalAction = aggregatedValue.GetGameAction<FieldGoalAction>(@event.AggregateId);
            fieldGoalAction.Result = @event.Result;
            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(fieldGoalAction);
            UpdatePlayEndAndFlags(aggregatedValue, fieldGoalAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Records the blocking player. It only notifies the update and does not refresh the play.
        /// </summary>
        private void HandleEvent(FieldGoalBlockedByAssignedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var fieldGoalAction = aggregatedValue.GetGameAction<FieldGoalAction>(@event.AggregateId);
            fieldGoalAction.BlockedByPlayerId = @event.PlayerId;
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, fieldGoalAction);
        }

        /// <summary>
        /// Stores the goal kick area of a missed field goal on the existing action and refreshes
        /// the play's end and flags.
        /// </summary>
        private void HandleEvent(MissedFieldGoalKickAreaSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var fieldGoalAction = aggregatedValue.GetGameAction<FieldGoalAction>(@event.AggregateId);

            fieldGoalAction.GoalKickArea = @event.GoalKickArea;
            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(fieldGoalAction);
            UpdatePlayEndAndFlags(aggregatedValue, fieldGoalAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion

        #region Penalty Event handlers
        /// <summary>
        /// Creates an empty penalty stack after the previous action; the individual penalties are
        /// added by PenaltyAddedEvent. The stack counts as pre-snap when the action it follows is a
        /// Snap, and that action's outcome becomes Penalties.
        /// </summary>
        private void HandleEvent(PenaltyStackAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var previousAction = aggregatedValue.GetGameAction(@event.PreviousActionId);
            var penaltyAction = new PenaltiesAction(@event.AggregateId, @event.DriveId, @event.PlayId)
            {
                IsPreSnapPenalty = previousAction.Type == ActionType.Snap,
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, penaltyAction);
            var changesTracker = CreateChangesTracker(@event).AddNewActions(penaltyAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Penalties, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Appends one penalty, with its id and the offense team, to an existing stack. It then
        /// recomputes the dead-ball spot and the succeeding spot, using the play and its action
        /// log, and refreshes the play's end and flags.
        /// </summary>
        private void HandleEvent(PenaltyAddedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);

            penaltyAction.AddPenalty(new Penalty(@event.PenaltyId, @event.OffenseTeamId));

            var play = aggregatedValue.GetPlayOrDefault(penaltyAction.PlayId);
            var playActions = GetPlayActionLog(@event.FixtureId, play.Id);

            // Both spot updates run after AddPenalty, so the penalty action they are given already
            // holds the new penalty. The dead-ball spot is updated before the succeeding spot.
            TryUpdatePenaltyDeadBallSpot(aggregatedValue, play, penaltyAction);

            TryUpdatePenaltySucceedingSpot(penaltyAction, play, playActions, leagueRuleset);

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(penaltyAction);
            UpdatePlayEndAndFlags(aggregatedValue, penaltyAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Sets the committing player on one penalty inside the stack, found by penalty id. It only
        /// notifies the updated action.
        /// </summary>
        private void HandleEvent(PenaltyCommittedBySetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);
            penalty.CommittedByPlayerId = @event.PlayerId;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, penaltyAction);
        }

        /// <summary>
        /// Sets the NoPlayer value on one penalty and only notifies the update; spots and play
        /// flags are left unchanged.
        /// </summary>
        private void HandleEvent(PenaltyNoPlayerSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);

            penalty.NoPlayer = @event.NoPlayer;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, penaltyAction);
        }

        /// <summary>
        /// Sets the penalty's team without clearing its player or corrections, unlike
        /// PenaltyTeamChangedEvent below.
        /// </summary>
        private void HandleEvent(PenaltyTeamSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);

            penalty.TeamId = @event.TeamId;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, penaltyAction);
        }

        /// <summary>
        /// Switching the penalized team also clears the committing player, so a player picked for
        /// the old team is not kept. It also resets the stack's yard corrections and its
        /// BeforePossessionLoss value before refreshing the play.
        /// </summary>
        private void HandleEvent(PenaltyTeamChangedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);
            penalty.TeamId = @event.TeamId;
            penalty.CommittedByPlayerId = null;
            // The same reset of yard corrections and BeforePossessionLoss also happens when a
            // penalty's decision or reason changes, so any corrections have to be set again after
            // these edits.
            penaltyAction.ResetYardCorrections();
            penaltyAction.BeforePossessionLoss = false;

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(penaltyAction);
            UpdatePlayEndAndFlags(aggregatedValue, penaltyAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Changing a penalty decision does the most work of these handlers. It resets the stack's
        /// corrections, recomputes the dead-ball and succeeding spots, may nullify scoring actions
        /// on the play, then refreshes the play's end and flags.
        /// </summary>
        private void HandleEvent(PenaltyDecisionSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);
            penalty.Decision = @event.Decision;
            penaltyAction.ResetYardCorrections();
            penaltyAction.BeforePossessionLoss = false;

            var play = aggregatedValue.GetPlayOrDefault(penaltyAction.PlayId);
            var playActions = GetPlayActionLog(@event.FixtureId, play.Id);

            TryUpdatePenaltyDeadBallSpot(aggregatedValue, play, penaltyAction);

            TryUpdatePenaltySucceedingSpot(penaltyAction, play, playActions, leagueRuleset);

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(penaltyAction);

            // Gets the tracker that already holds the penalty action, so any scoring actions it
            // changes are raised in the same notification. It runs before the play's end and flags
            // are refreshed.
            NullifyScoringActionsAfterPenalty(penaltyAction, aggregatedValue.GetPlayActions(penaltyAction.PlayId), changesTracker);
            UpdatePlayEndAndFlags(aggregatedValue, penaltyAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Changing the reason resets the stack's corrections like a decision change, but it does
        /// not recompute the spots or touch scoring actions.
        /// </summary>
        private void HandleEvent(PenaltyReasonSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var penaltyAction = aggregatedValue.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penaltyAction.GetPenalty(@event.PenaltyId);
            penalty.Reason = @event.Reason;
            penaltyAction.ResetYardCorrections();
            penaltyAction.BeforePossessionLoss = false;

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(penaltyAction);
            UpdatePlayEndAndFlags(aggregatedValue, penaltyAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }
        #endregion
    }
}
