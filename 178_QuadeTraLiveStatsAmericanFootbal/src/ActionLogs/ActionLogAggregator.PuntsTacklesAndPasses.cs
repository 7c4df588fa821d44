/*
 * Applies punt, downed punt, recover, tackle, kneel down, pass and fumble events to a fixture's
 * action log. Each "Added" handler builds a new action stamped with the event's period, inserts it
 * after the event's PreviousActionId, records it in a changes tracker, lets UpdateActionOutcome
 * adjust the preceding action, and raises all changes together, in most cases after recomputing
 * the play's end and flags. The other handlers look up the existing action by the event's
 * AggregateId, change one or two properties, and either notify that single action or go through a
 * tracker when other actions or the play can change too. These handlers therefore expect the
 * matching "Added" event to have been handled first.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DownedPunts;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.KneelDown;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punts;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Recover;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService,IActionLogChangesNotifier
    {
        // Handle events: Punt
        #region Punt events handler

        private void HandleEvent(PuntAddedEvent @event)
        {
            // The action log is kept per fixture, so every handler starts by fetching or creating
            // the value for the event's FixtureId.
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            // The play is fetched only to take its TeamId, so the punt is credited to the play's
            // team rather than to a team carried by the event.
            var play = aggregatedValue.GetPlay(@event.PlayId);

            // Period is copied from the event so the action is grouped under the period in which
            // it was recorded.
            var puntAction = new PuntAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Period = @event.Period
            };

            // Set the punter of punt as punter of snap action
            var snapAction = aggregatedValue.GetPlayActions(@event.PlayId).FirstOrDefault(x => x.Type == ActionType.Snap) as SnapAction;
            // If the play has no snap action yet, Punter stays null; a later
            // PuntPunterAssignedEvent can set it.
            puntAction.Punter = snapAction?.Punter;

            // The action is placed after PreviousActionId, so the log follows the event's chain of
            // actions rather than the order in which events arrive.
            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, puntAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(puntAction);
            // The preceding action is told that a punt followed it; the tracker is passed in so
            // any changes it makes are raised in the same notification as the new action.
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Punt, changesTracker);

            // This runs after the insert and before RaiseChanges, so the recomputed play end and
            // flags see the new punt and go out in the same batch.
            UpdatePlayEndAndFlags(aggregatedValue, puntAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        #region Members

        /// <summary>
        /// Only the Blocked flag changes, so only this action is notified and the play's end is not
        /// recomputed.
        /// </summary>
        private void HandleEvent(PuntBlockedSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var puntAction = aggregatedValue.GetGameAction<PuntAction>(@event.AggregateId);
            puntAction.Blocked = @event.Blocked;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, puntAction);
        }

        /// <summary>
        /// Stores the blocking player's id and notifies only the punt action.
        /// </summary>
        private void HandleEvent(PuntBlockedByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var puntAction = aggregatedValue.GetGameAction<PuntAction>(@event.AggregateId);
            puntAction.BlockedByPlayerId = @event.PlayerId;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, puntAction);
        }

        /// <summary>
        /// The punter is kept in step on both the punt and the snap of the same play, and both
        /// updated actions are raised in one tracker.
        /// </summary>
        private void HandleEvent(PuntPunterAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var puntAction = aggregatedValue.GetGameAction<PuntAction>(@event.AggregateId);
            puntAction.Punter = @event.Punter;

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(puntAction);

            // Only a snap that comes before this punt within its play is updated; if none is
            // found, only the punt action changes.
            if (aggregatedValue.TryGetPreviousActionOfPlay(puntAction.PlayId, puntAction.Id, out SnapAction snapAction) && snapAction != null)
            {
                snapAction.Punter = @event.Punter;
                changesTracker.AddUpdatedActions(snapAction);
            }

            // The play's end and flags are recomputed because the punter changed on actions within
            // it.
            UpdatePlayEndAndFlags(aggregatedValue, puntAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        #endregion

        #endregion

        // Handle events: DownedPunt
        #region DownedPunt events handler

        private void HandleEvent(DownedPuntAddedEvent @event)
        {
            // Unlike the punt, a downed punt takes its team from the event instead of from the
            // play.
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var downedPuntAction = new DownedPuntAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, downedPuntAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(downedPuntAction);
            // The preceding action's outcome is marked as leading to a downed punt, with changes
            // gathered in the same tracker.
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.DownedPunt, changesTracker);

            UpdatePlayEndAndFlags(aggregatedValue, downedPuntAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        #endregion

        // Handle events: Recover
        #region Recover events handler

        private void HandleEvent(RecoverAddedEvent @event)
        {
            // A recover action is created without a team; RecoverTeamSetEvent supplies it later.
            // The play's end is not recomputed when it is added.
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var recoverAction = new RecoverAction(@event.AggregateId, @event.DriveId, @event.PlayId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, recoverAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(recoverAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Recover, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        #region Members

        /// <summary>
        /// Setting the recovering team also updates the play, because the team that ends up with
        /// the ball decides possession after the play.
        /// </summary>
        private void HandleEvent(RecoverTeamSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var recoverAction = aggregatedValue.GetGameAction<RecoverAction>(@event.AggregateId);
            recoverAction.TeamId = @event.TeamId;

            var play = aggregatedValue.GetPlay(recoverAction.PlayId);

            // Possession loss for the play is recomputed first, and only afterwards is
            // PossessionAfterRecover stored on the play.
            UpdatePossessionLoss(aggregatedValue, recoverAction.PlayId);

            play.PossessionAfterRecover = @event.TeamId;

            // Only the recover action is notified here; the play changes are not raised through a
            // tracker.
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, recoverAction);
        }

        #endregion

        #endregion

        // Handle events: Tackle
        #region Tackle events handler

        private void HandleEvent(TackleAddedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            // The tackle takes its team from the event, not from the play.
            var tackleAction = new TackleAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, tackleAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(tackleAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Tackle, changesTracker);

            // A tackle can end a play, so the play's end and flags are recomputed before changes
            // are raised.
            UpdatePlayEndAndFlags(aggregatedValue, tackleAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        #region Members

        private void HandleEvent(TacklerAssignedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // The action is read as a general PlayGameAction and then treated as
            // IActionWithTacklers, so this handler serves any action type that implements that
            // interface, not only tackles.
            var playAction = aggregatedValue.GetGameAction<PlayGameAction>(@event.AggregateId);
            (playAction as IActionWithTacklers).Tackler = @event.Tackler;

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(playAction);
            // The tackler can affect how the play ends, so the play's end and flags are recomputed
            // into the same tracker.
            UpdatePlayEndAndFlags(aggregatedValue, playAction.PlayId, changesTracker);

            // The safety player check runs outside the tracker, taking the event time and
            // correlation id itself, and runs before the tracker's changes are raised.
            TryUpdateSafetyPlayer(aggregatedValue, playAction, @event.UtcEventTime, @event.Metadata.CorrelationId);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// The second tackler does not trigger a play-end recomputation; the action is notified at
        /// once and then the safety player check runs.
        /// </summary>
        private void HandleEvent(SecondTacklerAssignedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var playAction = aggregatedValue.GetGameAction<PlayGameAction>(@event.AggregateId);
            (playAction as IActionWithTacklers).SecondTacklerId = @event.SecondTacklerId;
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, playAction);

            TryUpdateSafetyPlayer(aggregatedValue, playAction, @event.UtcEventTime, @event.Metadata.CorrelationId);
        }

        /// <summary>
        /// Only the out-of-bounds flag changes, so the tackle action alone is notified.
        /// </summary>
        private void HandleEvent(TackleOutOfBoundsSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var tackleAction = aggregatedValue.GetGameAction<TackleAction>(@event.AggregateId);
            tackleAction.IsOutOfBounds = @event.IsOutOfBounds;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, tackleAction);
        }

        #endregion

        #endregion

        // Handle events: KneelDown
        #region KneelDown events handler

        private void HandleEvent(KneelDownAddedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var play = aggregatedValue.GetPlay(@event.PlayId);
            // A kneel down is credited to the play's team, taken from the play rather than the
            // event.
            var kneelDownAction = new KneelDownAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, kneelDownAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(kneelDownAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.KneelDown, changesTracker);

            // Adding a kneel down recomputes the play's end and flags, as a punt or tackle does.
            UpdatePlayEndAndFlags(aggregatedValue, kneelDownAction.PlayId, changesTracker);
            RaiseChanges(aggregatedValue, changesTracker);
        }

        #endregion

        // Handle events: Pass
        #region Pass events handler

        private void HandleEvent(PassAddedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var play = aggregatedValue.GetPlay(@event.PlayId);
            // The pass is credited to the play's team. No play-end recomputation happens on add;
            // it happens once a result, receiver or interceptor is set.
            var passAction = new PassAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, passAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(passAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Pass, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        #region Members

        /// <summary>
        /// Direction changes only this pass action, so it is notified alone.
        /// </summary>
        private void HandleEvent(PassDirectionSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.Direction = @event.Direction;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        /// <summary>
        /// The result can change how the play ends, so the play's end and flags are recomputed and
        /// raised along with the pass.
        /// </summary>
        private void HandleEvent(PassResultSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.Result = @event.Result;

            var changesTracker = CreateChangesTracker(@event).AddUpdatedActions(passAction);
            UpdatePlayEndAndFlags(aggregatedValue, passAction.PlayId, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        private void HandleEvent(PassReceiverAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);

            passAction.ReceiverId = @event.ReceiverId;

            // The receiver is passed to the later actions of the play under the passing team; for
            // example, if the pass belongs to the home team, the receiver is carried forward as a
            // home team player. Every action this updates is returned and added to the tracker.
            var inheritablePlayerUpdatedActions = aggregatedValue.UpdateInheritablePlayer(passAction.PlayId, passAction.Id, passAction.TeamId, new PlayerOrTeam(@event.ReceiverId));
            var changesTracker = CreateChangesTracker(@event).
                AddUpdatedActions(passAction).
                AddUpdatedActions(inheritablePlayerUpdatedActions);

            UpdatePlayEndAndFlags(aggregatedValue, passAction.PlayId, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// Only the hurried flag changes, so only the pass action is notified.
        /// </summary>
        private void HandleEvent(PassQbHurriedSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.IsQbHurried = @event.QbHurried;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        /// <summary>
        /// Both hurrying player ids are replaced together from the same event, and the pass is
        /// notified alone.
        /// </summary>
        private void HandleEvent(PassQbHurriedByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.QbHurriedByPlayerId = @event.PlayerId;
            passAction.QbHurriedBySecondPlayerId = @event.SecondPlayerId;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        /// <summary>
        /// Stores the broken-up flag and notifies only the pass action.
        /// </summary>
        private void HandleEvent(PassBrokenUpSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.IsBrokenUp = @event.IsBrokenUp;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        /// <summary>
        /// Stores the player who broke up the pass and notifies only the pass action.
        /// </summary>
        private void HandleEvent(PassBrokenUpByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.BrokenUpByPlayerId = @event.PlayerId;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        private void HandleEvent(PassInterceptedByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.InterceptedByPlayerId = @event.PlayerId;

            // The interceptor belongs to the other side, so the player is carried forward under
            // the opposite of the pass's team.
            var inheritablePlayerUpdatedActions = aggregatedValue.UpdateInheritablePlayer(passAction.PlayId, passAction.Id, passAction.TeamId.GetOppositeTeam(), new PlayerOrTeam(@event.PlayerId));
            var changesTracker = CreateChangesTracker(@event).
                AddUpdatedActions(passAction).
                AddUpdatedActions(inheritablePlayerUpdatedActions);

            // An interception can change how the play ends, so the play's end and flags are
            // recomputed before the changes are raised.
            UpdatePlayEndAndFlags(aggregatedValue, passAction.PlayId, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        /// <summary>
        /// The sacking player is stored and the pass notified first; the safety player check then
        /// runs with the same event time and correlation id.
        /// </summary>
        private void HandleEvent(PassSackedByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.SackedByPlayerId = @event.PlayerId;
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);

            TryUpdateSafetyPlayer(aggregatedValue, passAction, @event.UtcEventTime, @event.Metadata.CorrelationId);
        }

        /// <summary>
        /// Same order as for the sacking player: store, notify the pass, then run the safety player
        /// check.
        /// </summary>
        private void HandleEvent(PassSackAssistedByAssignedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.SackAssistedByPlayerId = @event.PlayerId;
            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);

            TryUpdateSafetyPlayer(aggregatedValue, passAction, @event.UtcEventTime, @event.Metadata.CorrelationId);
        }

        /// <summary>
        /// Only the no-target flag changes, so only the pass action is notified.
        /// </summary>
        private void HandleEvent(PassNoTargetSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.NoTarget = @event.NoTarget;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        /// <summary>
        /// Only the dropped flag changes, so only the pass action is notified.
        /// </summary>
        private void HandleEvent(PassDroppedSetEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            var passAction = aggregatedValue.GetGameAction<PassAction>(@event.AggregateId);
            passAction.Dropped = @event.Dropped;

            NotifyGameActionUpdated(aggregatedValue, @event.Metadata.CorrelationId, @event.UtcEventTime, passAction);
        }

        #endregion

        #endregion

        // Handle events: Fumble
        #region Fumble events handler

        private void HandleEvent(FumbleAddedEvent @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);

            // A fumble takes its team from the event. Like recover and pass, adding it does not
            // recompute the play's end; only the preceding action's outcome is updated.
            var fumbleAction = new FumbleAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period
            };

            aggregatedValue.AddGameActionAfter(@event.PreviousActionId, fumbleAction);

            var changesTracker = CreateChangesTracker(@event).AddNewActions(fumbleAction);
            UpdateActionOutcome(aggregatedValue, @event.PreviousActionId, ActionType.Fumble, changesTracker);

            RaiseChanges(aggregatedValue, changesTracker);
        }

        #endregion
    }
}
