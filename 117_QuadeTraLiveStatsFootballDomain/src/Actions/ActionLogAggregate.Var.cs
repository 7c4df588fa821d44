/*
 * Records video assistant referee (VAR) reviews as game actions, and holds shared helpers for
 * flagging, taking, deleting, inserting and cause/effect linking of actions in ActionLog. Public
 * command methods check or read the current state and publish events, and the matching private
 * HandleEvent overloads apply those events to the log. A VAR and the action it reviews are linked
 * both ways: VarAction.ActionUnderReviewId names the reviewed action, and that IReviewable's Var
 * points back at the VAR. Handlers clear the old reviewed action's Var before setting the new one,
 * so no stale back-reference is left. The static link helpers likewise set or clear both sides of
 * a cause/effect pair together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Flagging;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.State.Risks;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {

        /// <summary>
        /// Moves a VAR to a different reviewed action. For example, if VAR 7 reviews action 3 and
        /// the event names action 5, then action 3's Var becomes null, action 5's Var becomes VAR
        /// 7, and ActionUnderReviewId becomes 5. A null id in the event only unlinks.
        /// </summary>
        private void HandleEvent(VarAssignedEvent2 @event)
        {
            var oldReplayedAction = ActionLog.GetGameAction<VarAction>(@event.GameActionId);
            if (oldReplayedAction.ActionUnderReviewId != null)
            {
                ActionLog.GetGameActionAs<IReviewable>(oldReplayedAction.ActionUnderReviewId.Value).Var = null;
            }

            if (@event.ActionUnderReviewId != null)
            {
                ActionLog.GetGameActionAs<IReviewable>(@event.ActionUnderReviewId.Value).Var = oldReplayedAction;
            }

            oldReplayedAction.ActionUnderReviewId = @event.ActionUnderReviewId;
        }

        /// <summary>
        /// Resumes any held state before recording the outcome. This covers the reviewed action, if
        /// it is an IHoldable currently on hold, and the VAR itself. The outcome event is published
        /// last, after any reassignment below.
        /// </summary>
        public void AssignVarOutcome(int varActionId, VarOutcome outcome, DateTime updateTimeUtc)
        {
            var varAction = ActionLog.GetGameActionAs<VarAction>(varActionId);
            if (varAction.ActionUnderReviewId != null)
            {
                if (ActionLog.GetGameActionAs<IReviewable>(varAction.ActionUnderReviewId.Value) is IHoldable holdable &&
                    holdable.IsOnHold)
                {
                    ResumeActionOnHold(varAction.ActionUnderReviewId.Value);
                }
            }

            ResumeActionOnHold(varActionId);

            // A NoAction outcome on a VAR that is reviewing something calls AssignVar with a null
            // first argument for this VAR, before the outcome event is published.
            if (varAction.ActionUnderReviewId != null &&
                outcome == VarOutcome.NoAction)
            {
                AssignVar(null, varAction.Id, updateTimeUtc);
            }

            PublishEvent(new VarOutcomeAssignedEvent2
            {
                GameActionId = varActionId,
                Outcome = outcome,
                UpdateTimeUtc = updateTimeUtc
            });
        }

        /// <summary>
        /// Like AssignVarOutcome, this releases a hold on the VAR before publishing. The handler
        /// below then stores the reason on the VarAction.
        /// </summary>
        public void AssignVarReason(int varActionId, VarReason reason, DateTime updateTimeUtc)
        {
            ResumeActionOnHold(varActionId);

            PublishEvent(new VarReasonAssignedEvent2
            {
                GameActionId = varActionId,
                Reason = reason,
                UpdateTimeUtc = updateTimeUtc
            });
        }

        private void HandleEvent(VarReasonAssignedEvent2 @event)
        {
            var action = ActionLog.GetGameAction<VarAction>(@event.GameActionId);
            action.Reason = @event.Reason;
        }

        /// <summary>
        /// AddVar also uses this to pre-fill the team from a VAR risk.
        /// </summary>
        public void AssignVarTeam(int varActionId, TeamId teamId, DateTime updateTimeUtc)
        {
            ResumeActionOnHold(varActionId);

            PublishEvent(new VarTeamAssignedEvent
            {
                GameActionId = varActionId,
                TeamId = teamId,
                UpdateTimeUtc = updateTimeUtc
            });
        }

        private void HandleEvent(VarTeamAssignedEvent @event)
        {
            var action = ActionLog.GetGameAction<VarAction>(@event.GameActionId);
            // The event carries only a TeamId, so the Team object is resolved from gameSetup when
            // the event is applied.
            action.SetTeam(gameSetup.GetTeam(@event.TeamId));
        }

        private void HandleEvent(VarOutcomeAssignedEvent2 @event)
        {
            var action = ActionLog.GetGameAction<VarAction>(@event.GameActionId);
            action.Outcome = @event.Outcome;
        }

        /// <summary>
        /// The new id is reserved and the added event is published before any team or reason
        /// events, so those later events refer to an action that already exists. The assign methods
        /// publish separate events carrying the same id and actualTimeUtc.
        /// </summary>
        public void AddVar(GameTime gameTime, DateTime actualTimeUtc, VarRisk varRisk)
        {
            var id = GetNextGameActionId();

            PublishEvent(new VarAddedEvent
            {
                ActualTimeUtc = actualTimeUtc,
                GameActionId = id,
                GameTime = EventTranslator.Translate(gameTime),
            });

            // A null or switched-off risk leaves the VAR blank. Each field is then filled only
            // when it is set: for example, a risk with TeamId.None and a specified RiskType
            // produces only a reason event.
            if (varRisk?.IsTurnedOn == true)
            {
                if (varRisk.TeamId != TeamId.None)
                {
                    AssignVarTeam(id, varRisk.TeamId, actualTimeUtc);
                }

                if (varRisk.RiskType != VarRiskType.Unspecified)
                {
                    AssignVarReason(id, varRisk.RiskType.Translate(), actualTimeUtc);
                }
            }
        }

        private void HandleEvent(VarAddedEvent @event)
        {
            // The event's time is turned into a GameTime using the game's rules, and AddGameAction
            // sets the confirmation flag and advances the id counter.
            var varAction = new VarAction(@event.GameActionId, @event.GetTime(gameSetup.Rules));
            AddGameAction(varAction);
        }

        /// <summary>
        /// The reviewed action is looked up with TryGetGameAction, so deleting a VAR still works if
        /// that action is no longer in the log. Only its Var link is cleared, and the VAR's own
        /// link is reset before removal.
        /// </summary>
        private void HandleEvent(VarDeletedEvent2 @event)
        {
            var varAction = ActionLog.GetGameAction<VarAction>(@event.GameActionId);

            if (varAction.ActionUnderReviewId != null
                && ActionLog.TryGetGameAction<GameAction>(varAction.ActionUnderReviewId.Value, out var actionUnderReview)
                && actionUnderReview is IReviewable reviewable)
            {
                reviewable.Var = null;
            }

            varAction.ActionUnderReviewId = null;
            ActionLog.Remove(@event.GameActionId);
        }

        /// <summary>
        /// Deletes the VAR attached to a reviewable action through the normal DeleteGameAction
        /// path. It does nothing when no VAR is attached.
        /// </summary>
        private void DeleteVar(IReviewable actionUnderReview, DateTime timeStampUtc)
        {
            var actionUnderReviewVar = actionUnderReview.Var;
            if (actionUnderReviewVar != null)
            {
                DeleteGameAction(actionUnderReviewVar.Id, timeStampUtc);
            }
        }

        /// <summary>
        /// Returns without publishing when outcome, reason, phase time, team and reviewed action
        /// all equal the current values, so repeated identical edits add no events.
        /// </summary>
        public void EditVar(
            int varActionId, int? actionUnderReviewId, TeamId teamId, VarReason? reason, VarOutcome outcome, TimeSpan gameTime, DateTime editTimeUtc)
        {
            var varAction = ActionLog.GetGameAction<VarAction>(varActionId);
            if (varAction.Outcome == outcome &&
                varAction.Reason == reason &&
                varAction.GameTime.Time == gameTime &&
                varAction.Team?.Id == teamId &&
                varAction.ActionUnderReviewId == actionUnderReviewId)
            {
                return;
            }

            // Captured before publishing because the VarEditedEvent handler replaces
            // varAction.GameTime. The move check then compares this old time with the replaced
            // one.
            var originalTime = varAction.GameTime;

            PublishEvent(new VarEditedEvent
            {
                GameActionId = varActionId,
                Outcome = outcome,
                Reason = reason,
                PhaseTime = gameTime,
                EditTimeUtc = editTimeUtc,
                TeamId = teamId,
                ActionUnderReviewId = actionUnderReviewId
            });

            MoveGameActionsIfRequired(originalTime, varAction.GameTime, varAction);
        }

        private void HandleEvent(VarEditedEvent @event)
        {
            var varAction = ActionLog.GetGameAction<VarAction>(@event.GameActionId);
            varAction.SetTeam(gameSetup.GetTeam(@event.TeamId));
            varAction.Outcome = @event.Outcome;
            varAction.Reason = @event.Reason;
            // Only the phase time is edited. The period and the actual UTC time are carried over
            // from the existing GameTime.
            varAction.GameTime = new GameTime(varAction.GameTime.Period, @event.PhaseTime, varAction.GameTime.ActualTimeUtc);

            // The link is rebound in the same order as the VarAssignedEvent2 handler: clear the
            // old reviewed action, set the new one, then store the id.
            if (varAction.ActionUnderReviewId != null)
            {
                ActionLog.GetGameActionAs<IReviewable>(varAction.ActionUnderReviewId.Value).Var = null;
            }

            if (@event.ActionUnderReviewId != null)
            {
                ActionLog.GetGameActionAs<IReviewable>(@event.ActionUnderReviewId.Value).Var = varAction;
            }

            varAction.ActionUnderReviewId = @event.ActionUnderReviewId;
        }

        /// <summary>
        /// The caller's relative position is copied into the event's own GameActionRelativePosition
        /// type, and the GameTime is translated for the event.
        /// </summary>
        public int InsertVar(int? actionUnderReviewId, VarReason reason, VarOutcome outcome, TeamId teamId, GameTime gameTime, GameActionRelativePosition position, DateTime insertedTimeUtc)
        {
            var id = GetNextGameActionId();

            PublishEvent(new VarInsertedEvent
            {
                GameActionId = GetNextGameActionId(),
                ActionUnderReviewId = actionUnderReviewId,
                Outcome = outcome,
                Reason = reason,
                GameTime = EventTranslator.Translate(gameTime),
                InsertTimeUtc = insertedTimeUtc,
                TeamId = teamId,
                GameActionRelativePosition = new Events.GameActionRelativePosition
                {
                    GameActionId = position.GameActionId,
                    Order = position.Order
                }
            });

            return id;
        }

        private void HandleEvent(VarInsertedEvent @event)
        {
            // The VAR is built with all its fields at once, and the back-link is set on the
            // reviewed action before the VAR is placed in the log.
            var action = new VarAction(@event.GameActionId, @event.GetTime(gameSetup.Rules))
            {
                Outcome = @event.Outcome,
                Reason = @event.Reason,
                ActionUnderReviewId = @event.ActionUnderReviewId
            };

            action.SetTeam(gameSetup.GetTeam(@event.TeamId));

            if (@event.ActionUnderReviewId != null)
            {
                ActionLog.GetGameActionAs<IReviewable>(@event.ActionUnderReviewId.Value).Var = action;
            }

            // Goes through InsertGameAction, which advances the id counter but, unlike
            // AddGameAction, does not set the IsConfirmed flag.
            InsertGameAction(@event.GameActionRelativePosition.Translate(), action);
        }

        /// <summary>
        /// Gives false when the reviewable lookup returns null or no VAR is attached. Otherwise it
        /// gives the VAR's IsOverturned value.
        /// </summary>
        public bool IsActionOverturned(int reviewableActionId)
        {
            var reviewableAction = ActionLog.GetGameActionAs<IReviewable>(reviewableActionId);
            return reviewableAction?.Var?.IsOverturned ?? false;
        }

        /// <summary>
        /// Publishes only when the flag actually changes, so flagging an already flagged action
        /// adds no event. UnFlagGameAction mirrors this in reverse.
        /// </summary>
        internal void FlagGameAction(int gameActionId, DateTime timeStampUtc)
        {
            if (ActionLog.GetGameAction<GameAction>(gameActionId).IsFlagged)
            {
                return;
            }

            PublishEvent(new GameActionUserFlagChangedEvent
            {
                GameActionId = gameActionId,
                IsFlagged = true,
                UpdateTimeUtc = timeStampUtc
            });
        }

        internal void UnFlagGameAction(int gameActionId, DateTime timeStampUtc)
        {
            if (!ActionLog.GetGameAction<GameAction>(gameActionId).IsFlagged)
            {
                return;
            }

            PublishEvent(new GameActionUserFlagChangedEvent
            {
                GameActionId = gameActionId,
                IsFlagged = false,
                UpdateTimeUtc = timeStampUtc
            });
        }

        private void HandleEvent(GameActionUserFlagChangedEvent @event)
        {
            // Both flag and unflag use this one event type, with IsFlagged holding the new state.
            ActionLog[@event.GameActionId].IsFlagged = @event.IsFlagged;
        }

        /// <summary>
        /// UpdateIdIfGreater keeps the next-id counter ahead of every id seen, including ids coming
        /// from replayed events. Confirmable actions start unconfirmed only when
        /// TradingFeaturesEnabled is exactly true. A false or null value makes them confirmed
        /// straight away.
        /// </summary>
        private void AddGameAction(GameAction gameAction)
        {
            UpdateIdIfGreater(gameAction.Id);
            if (gameAction is IConfirmable confirmableAction)
            {
                confirmableAction.IsConfirmed = !(gameSetup.TradingFeaturesEnabled is true);
            }

            ActionLog.Add(gameAction);
        }

        /// <summary>
        /// Same bookkeeping as AddGameAction, but places the action before targetId in the log.
        /// </summary>
        private void AddGameActionBefore(GameAction gameAction, int targetId)
        {
            UpdateIdIfGreater(gameAction.Id);
            if (gameAction is IConfirmable confirmableAction)
            {
                confirmableAction.IsConfirmed = !(gameSetup.TradingFeaturesEnabled is true);
            }

            ActionLog.AddBefore(targetId, gameAction);
        }

        private GameTime GetGameTime(Phase phase, TimeSpan time, DateTime actualTimeUtc)
        {
            // The phase is mapped to a period through the game rules. The time is stored as given.
            return new GameTime(gameSetup.Rules.GetPeriod(phase), time, actualTimeUtc);
        }

        /// <summary>
        /// Used for inserts at a relative position: the order value is passed through to ActionLog
        /// together with the anchor action id.
        /// </summary>
        private void InsertGameAction(GameActionRelativePosition position, GameAction gameAction)
        {
            UpdateIdIfGreater(gameAction.Id);
            ActionLog.InsertGameAction(position.GameActionId, position.Order, gameAction);
        }

        /// <summary>
        /// Turns a missing team into a TeamMustBeSpecified error instead of returning null.
        /// </summary>
        private Team RequireTeam(TeamId teamId) => gameSetup.GetTeam(teamId) ?? throw ErrorCodes.Game.TeamMustBeSpecified.Exception(Resources.Fixture_Team_must_be_specified);

        /// <summary>
        /// Sets both directions, so the effect and its cause always reference each other after this
        /// call.
        /// </summary>
        private static void AddCauseLink(IEffect effectedAction, ICause causedAction)
        {
            effectedAction.CausedAction = causedAction;
            causedAction.EffectedAction = effectedAction;
        }

        /// <summary>
        /// Clears the cause's back-pointer as well as the effect's pointer. It does nothing when
        /// the effect has no cause.
        /// </summary>
        private static void RemoveCauseLink(IEffect effectedAction)
        {
            if (effectedAction.CausedAction == null)
            {
                return;
            }

            effectedAction.CausedAction.EffectedAction = null;
            effectedAction.CausedAction = null;
        }

        /// <summary>
        /// The mirror image for a cause: it detaches its effect on both sides. It does nothing when
        /// there is no effect.
        /// </summary>
        private static void RemoveCauseLink(ICause causedAction)
        {
            if (causedAction.EffectedAction == null)
            {
                return;
            }

            causedAction.EffectedAction.CausedAction = null;
            causedAction.EffectedAction = null;
        }

        /// <summary>
        /// The existing link is removed first, so the old cause no longer points at this effect. A
        /// null id leaves the effect with no cause.
        /// </summary>
        private void UpdateCauseLink(IEffect effectedAction, int? causedActionId)
        {
            RemoveCauseLink(effectedAction);
            if (causedActionId == null)
            {
                return;
            }

            var cause = GetGameAction<ICause>(causedActionId.Value);
            AddCauseLink(effectedAction, cause);
        }

        /// <summary>
        /// The duplicate check compares the landing location, the period and the phase time. A
        /// different ActualTimeUtc alone does not cause a new event.
        /// </summary>
        internal void TakeGameAction(int gameActionId, GameTime takenGameTime, Location takenLocation)
        {
            var takeable = ActionLog.GetGameActionAs<ITakeable>(gameActionId);
            if (takeable.TakenDetails is { } takenDetails
                && takenDetails.BallLandingLocation == takenLocation
                && takenDetails.TakenGameTime.Time == takenGameTime.Time
                && takenDetails.TakenGameTime.Period == takenGameTime.Period)
            {
                // Already taken this location so no need to publish again.
                return;
            }

            PublishEvent(new GameActionTakenEvent
            {
                ActualTimeUtc = takenGameTime.ActualTimeUtc,
                GameActionId = gameActionId,
                Location = EventTranslator.Translate(takenLocation),
                GameTime = EventTranslator.Translate(takenGameTime)
            });
        }

        /// <summary>
        /// Unlike TakeGameAction, this has no duplicate check, and it always publishes a null
        /// location.
        /// </summary>
        internal void TakeGameActionWithoutLocation(int gameActionId, GameTime takenGameTime)
        {
            var takeable = ActionLog.GetGameActionAs<ITakeable>(gameActionId);

            PublishEvent(new GameActionTakenEvent
            {
                ActualTimeUtc = takenGameTime.ActualTimeUtc,
                GameActionId = gameActionId,
                Location = null,
                GameTime = EventTranslator.Translate(takenGameTime)
            });
        }

        private void HandleEvent(GameActionTakenEvent @event)
        {
            var takable = ActionLog.GetGameActionAs<ITakeable>(@event.GameActionId);
            // The period comes from the rules via the event's phase, and the actual time comes
            // from the event's UtcEventTime.
            takable.TakenDetails = new TakenDetails
            {
                BallLandingLocation = EventTranslator.Translate(@event.Location),
                TakenGameTime = new GameTime(gameSetup.Rules.GetPeriod(@event.GameTime.Phase.Translate()), @event.GameTime.Time, @event.UtcEventTime)
            };
        }

        /// <summary>
        /// Phase actions cannot be deleted here and raise CannotDeletePeriodTransition;
        /// DeletePeriodTransition handles them. Deleting an injury first deletes its recovery. A
        /// reviewable action with a VAR calls AssignVar with a null first argument for that VAR.
        /// Both steps run before the action's own delete event is published.
        /// </summary>
        public void DeleteGameAction(int gameActionId, DateTime timeStampUtc)
        {
            var gameAction = ActionLog.GetGameAction<GameAction>(gameActionId);
            switch (gameAction)
            {
                case IPhaseAction phaseAction:
                    throw ErrorCodes.Game.CannotDeletePeriodTransition.Exception(Resources.Fixture_DeleteGameAction_Cannot_delete_phase_action__Contact_support_);
                case Injury injuryAction:
                    DeleteInjuryRecovery(injuryAction, timeStampUtc);
                    break;
            }

            if (gameAction is IReviewable reviewable &&
                reviewable.Var != null)
            {
                AssignVar(null, reviewable.Var.Id, timeStampUtc);
            }

            PublishEvent(gameAction.CreateDeleteEvent(Id, timeStampUtc));
        }

        /// <summary>
        /// Only these five transition types can be deleted. Switch cases are tested top to bottom,
        /// and any other action type raises CannotDeletePeriodTransition.
        /// </summary>
        public void DeletePeriodTransition(int gameActionId, DateTime deletionTimeStampUtc)
        {
            var gameAction = ActionLog.GetGameAction<GameAction>(gameActionId);
            switch (gameAction)
            {
                case PhaseEndAction phaseEndAction:
                    DeletePhaseTransition(phaseEndAction, deletionTimeStampUtc);
                    break;
                case KickOffs.GameStart gameStart:
                    DeletePhaseTransition(gameStart, deletionTimeStampUtc);
                    break;
                case PhaseStartedAction phaseStartedAction:
                    DeletePhaseTransition(phaseStartedAction, deletionTimeStampUtc);
                    break;
                case PhaseSetupAction phaseSetupAction:
                    DeletePhaseTransition(phaseSetupAction, deletionTimeStampUtc);
                    break;
                case GameFinish gameFinish:
                    DeletePhaseTransition(gameFinish, deletionTimeStampUtc);
                    break;
                default:
                    throw ErrorCodes.Game.CannotDeletePeriodTransition.Exception(Resources.Fixture_Validation_DeletePeriodTransition_cannot_Delete_Unsupported_period_transition);
            }
        }

        /// <summary>
        /// The delete event is created by the action itself, so each transition type can supply its
        /// own event.
        /// </summary>
        private void DeletePhaseTransition(GameAction phaseTransition, DateTime deletionTimeStampUtc)
        {
            PublishEvent(phaseTransition.CreateDeleteEvent(Id, deletionTimeStampUtc));
        }

        private void HandleEvent(GameActionDeletedEvent @event)
        {
            var gameAction = GetGameAction(@event.GameActionId);
            // Only the first matching case runs. An action that is both an IEffect and an ICause
            // has only its effect-side link removed here.
            switch (gameAction)
            {
                case IEffect effect:
                    RemoveCauseLink(effect);
                    break;
                case ICause cause:
                    RemoveCauseLink(cause);
                    break;
            }

            ActionLog.Remove(@event.GameActionId);
        }

        /// <summary>
        /// The recovery's event is also a GameActionDeletedEvent. Links on both the injury and the
        /// recovery are cleared first, then the general handler removes the recovery from the log.
        /// </summary>
        private void HandleEvent(PlayerRecoveryDeletedEvent @event)
        {
            var gameAction = ActionLog.GetGameAction<PlayerRecovery>(@event.GameActionId);
            RemoveCauseLink(gameAction.Injury);
            RemoveCauseLink(gameAction);
            HandleEvent((GameActionDeletedEvent)@event);
        }

        /// <summary>
        /// Checks if player is on the pitch based on the latest lineup actions.
        /// </summary>
        /// <param name="teamId">The team id.</param>
        /// <param name="playerId">The player id.</param>
        /// <returns>True if player was on the pitch; otherwise, False.</returns>
        internal bool IsPlayerOnPitch(TeamId teamId, int playerId) =>
            playersOnPitchTracker.GetLatestPlayersOnPitch(ActionLog).GetTeamPlayers(teamId).Contains(playerId);
    }
}
