/*
 * Keeps the match's game actions (injury time, phase markers, game finish and shots) in an ordered
 * action log, using the event-sourced pattern of this aggregate. Public and internal commands
 * check the log, then publish an event. Private HandleEvent overloads apply each event to the log,
 * so the log changes only through events. After an injury time edit, the code compares the action
 * with its neighbours and, if its time is now out of order within its period, publishes a move
 * event that puts it back in place. Shots are added, given a player and given an outcome the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;

using QuadeTra.LiveStats.Football.Domain.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {
        public GameAction GetGameAction(int id) => ActionLog.GetGameAction(id);

        #region Injury Time

        public ActionLog ActionLog { get; }

        /// <summary>
        /// Typed lookup. The cast and its behaviour on a mismatch belong to
        /// ActionLog.GetGameActionAs.
        /// </summary>
        public TAction GetGameAction<TAction>(int id) where TAction : class => ActionLog.GetGameActionAs<TAction>(id);

        /// <summary>
        /// Exposes the log read-only, so callers cannot reorder or remove actions directly.
        /// </summary>
        public IReadOnlyCollection<GameAction> GameActions => ActionLog;

        /// <summary>
        /// Allows only one injury time action per period. A second call for the same period throws
        /// before any event is published.
        /// </summary>
        public void AddInjuryTime(GameTime gameTime, TimeSpan injuryTime)
        {
            if (ActionLog.OfType<InjuryTimeAction>().FirstOrDefault(a => a.GameTime.Period == gameTime.Period) != null)
            {
                throw ErrorCodes.Game.InjuryTimeAlreadyAddedForCurrentPhase.Exception(Resources.Fixture_AddInjuryTime_Injury_time_is_already_added_to_the_current_phase);
            }

            PublishEvent(new InjuryTimeAddedEvent(
                Id,
                DateTime.UtcNow,
                GetNextGameActionId(),
                EventTranslator.Translate(gameTime),
                gameTime.ActualTimeUtc,
                injuryTime));
        }

        private void HandleEvent(InjuryTimeAddedEvent @event)
        {
            // The action's actual time comes from the event, so replaying the event rebuilds the
            // same GameTime.
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);

            AddGameAction(new InjuryTimeAction(@event.GameActionId, gameTime, @event.InjuryTime));
        }

        /// <summary>
        /// phaseTime is the action's new time within its period. timeStampUtc is stored on the edit
        /// event as the moment of the edit.
        /// </summary>
        public void EditInjuryTime(int gameActionId, TimeSpan injuryTime, TimeSpan phaseTime, DateTime timeStampUtc)
        {
            var injuryTimeAction = ActionLog.GetGameAction<InjuryTimeAction>(gameActionId);
            var oldGameTime = injuryTimeAction.GameTime;

            // Returns with no event when neither the time nor the injury length changes, so a
            // repeated edit leaves nothing in the event history.
            if (injuryTimeAction.GameTime.Time == phaseTime && injuryTimeAction.InjuryTime == injuryTime)
            {
                return;
            }

            PublishEvent(new InjuryTimeEditedEvent(Id, DateTime.UtcNow, gameActionId, timeStampUtc, phaseTime, injuryTime));

            // Reads injuryTimeAction.GameTime after publishing. This relies on the handler below
            // having already replaced that action's GameTime, so the move check sees the new time
            // next to the old one.
            MoveGameActionsIfRequired(oldGameTime, injuryTimeAction.GameTime, injuryTimeAction);
        }

        private void HandleEvent(InjuryTimeEditedEvent @event)
        {
            var injuryTimeAction = ActionLog.GetGameAction<InjuryTimeAction>(@event.GameActionId);

            injuryTimeAction.InjuryTime = @event.InjuryTime;
            // Keeps the period and actual time. Only the time within the period is replaced.
            injuryTimeAction.GameTime = new GameTime(injuryTimeAction.GameTime.Period, @event.PhaseTime, injuryTimeAction.GameTime.ActualTimeUtc);
        }

        /// <summary>
        /// Returns the id given to the new action, so the caller can refer to it. The event's game
        /// time comes from GetInsertedActionGameTime, based on where the action is inserted.
        /// </summary>
        internal int InsertInjuryTime(GameActionRelativePosition position, DateTime insertedAtUtc, TimeSpan gameTime, TimeSpan injuryTime)
        {
            var omittiedGameTime = GetInsertedActionGameTime(position, gameTime);
            var gameActionId = GetNextGameActionId();

            var @event = new InjuryTimeInsertedEvent
            {
                FixtureId = Id,
                GameActionId = gameActionId,
                InsertTimeUtc = insertedAtUtc,
                GameTime = EventTranslator.Translate(omittiedGameTime)!,
                GameActionRelativePosition = position.Translate(),
                InjuryTime = injuryTime
            };

            PublishEvent(@event);

            return gameActionId;
        }

        private void HandleEvent(InjuryTimeInsertedEvent @event)
        {
            // The insert time is used as the action's actual time. InsertGameAction then places it
            // relative to the given position instead of appending it.
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.InsertTimeUtc);

            InsertGameAction(@event.GameActionRelativePosition.Translate(), new InjuryTimeAction(@event.GameActionId, gameTime, @event.InjuryTime));
        }

        #endregion

        #region Move Game Actions

        /// <summary>
        /// Compares only Time, not Period. If the time is unchanged nothing moves, even when other
        /// fields changed.
        /// </summary>
        private void MoveGameActionsIfRequired(GameTime oldGameTime, GameTime newGameTime, params GameAction[] gameActionsToMove)
        {
            if (oldGameTime.Time == newGameTime.Time)
            {
                return;
            }

            // The set removes duplicate ids before they go into the move event.
            var gameActionIds = new HashSet<int>(gameActionsToMove.Select(a => a.Id));

            // A null result means the actions already sit in time order with their neighbours.
            var gameActionToMoveAfterOrBefore = FindGameActionToMoveAfterOrBefore(gameActionsToMove);

            if (gameActionToMoveAfterOrBefore == null)
            {
                return;
            }

            // The event type depends on the target. A phase start or end as target produces
            // GameActionsMoveFinishedEvent; any other action produces GameActionsMovedEvent.
            var @event = ActionLog[gameActionToMoveAfterOrBefore.GameActionId] is IPhaseAction
                ? new GameActionsMoveFinishedEvent(
                    Id,
                    DateTime.UtcNow,
                    gameActionIds.ToArray(),
                    gameActionToMoveAfterOrBefore.GameActionId,
                    gameActionToMoveAfterOrBefore.Order)
                : new GameActionsMovedEvent(
                    Id,
                    DateTime.UtcNow,
                    gameActionIds.ToArray(),
                    gameActionToMoveAfterOrBefore.GameActionId,
                    gameActionToMoveAfterOrBefore.Order);

            PublishEvent(@event);
        }

        /// <summary>
        /// Unlike the automatic move, this always publishes GameActionsMoveFinishedEvent. It first
        /// checks that every moved action belongs to the same phase as the action just before the
        /// target position.
        /// </summary>
        public void MoveGameActions(int[] gameActionsToMove, int gameActionIdToMoveAfter, RelativeOrder direction)
        {
            var target = FindTarget(gameActionIdToMoveAfter);
            var targetRelative = new GameActionRelativePosition(gameActionIdToMoveAfter, direction);
            var targetActions = ActionLog.GetTarget(targetRelative);

            // Takes the phase marker that governs the slot just before the target. Each action to
            // move must resolve to the same marker, or the move would cross a phase boundary.
            var firstPhaseActionOfTarget = GetFirstOrDefaultPhaseStartOrEndActionFromGameAction(targetActions.Previous);

            if (gameActionsToMove.Select(id => ActionLog[id])
                .Any(a => firstPhaseActionOfTarget != GetFirstOrDefaultPhaseStartOrEndActionFromGameAction(a)))
            {
                throw ErrorCodes.Time.ActionCannotBeMovedOutOfPhase.Exception(Resources.Fixture_MoveGameActions_Action_cannot_be_moved_out_of_phase_);
            }

            PublishEvent(new GameActionsMoveFinishedEvent(Id, DateTime.UtcNow, gameActionsToMove, target.Id, direction));
        }

        /// <summary>
        /// Converts "before X" into "after the action preceding X". That can be null when X is
        /// first in the log, and MoveGameActionAfter is then given null.
        /// </summary>
        private void HandleEvent(GameActionsMovedEvent @event)
        {
            var target = @event.Direction == RelativeOrder.Before
                ? ActionLog.Previous(@event.TargetId)?.Id
                : @event.TargetId;

            // Chains the moved actions in the order given. For ids [7, 8] and target 3: 7 goes
            // after 3, then 8 goes after 7.
            foreach (var gameActionId in @event.GameActionIdsToMove)
            {
                ActionLog.MoveGameActionAfter(gameActionId, target);
                target = gameActionId;
            }
        }

        /// <summary>
        /// Only the ends of the group are checked. The first action decides a backward move;
        /// otherwise the last action decides a forward move. Backward wins if both apply.
        /// </summary>
        private GameActionRelativePosition? FindGameActionToMoveAfterOrBefore(IReadOnlyList<GameAction> gameActionToMove)
        {
            var firstGameActionToMove = gameActionToMove.First();
            if (ShouldMoveBackward(firstGameActionToMove))
            {
                return FindPositionBefore(firstGameActionToMove);
            }

            var lastGameActionToMove = gameActionToMove[^1];
            if (!ShouldMoveForward(lastGameActionToMove))
            {
                return null;
            }

            return FindPositionAfter(lastGameActionToMove);
        }

        private bool ShouldMoveBackward(GameAction gameAction)
        {
            // Times are floored to whole seconds, so sub-second differences never force a move.
            var gameTimeForAction = gameAction.GameTime.FloorTimeToSeconds();
            var prevAction = ActionLog.Previous(gameAction.Id);

            // Uses <=, so an action whose time equals its predecessor's also counts as needing a
            // backward move. Actions in different periods are never compared.
            return prevAction != null && gameAction.GameTime.Period == prevAction.GameTime.Period &&
                   gameTimeForAction <= prevAction.GameTime.FloorTimeToSeconds();
        }

        /// <summary>
        /// Mirror of ShouldMoveBackward. It triggers when the action's floored time is at or after
        /// the next action's time in the same period.
        /// </summary>
        private bool ShouldMoveForward(GameAction gameAction)
        {
            var gameTimeForAction = gameAction.GameTime.FloorTimeToSeconds();
            var nextAction = ActionLog.Next(gameAction.Id);
            return nextAction != null && gameAction.GameTime.Period == nextAction.GameTime.Period &&
                   gameTimeForAction >= nextAction.GameTime.FloorTimeToSeconds();
        }

        /// <summary>
        /// Walks backwards from the predecessor. It stops at the first action from an earlier
        /// period, at or before the moving time, or that is a phase marker, since phase markers
        /// bound the search.
        /// </summary>
        private GameActionRelativePosition FindPositionBefore(GameAction gameActionToMove)
        {
            var gameActionTimeForMove = gameActionToMove.GameTime.FloorTimeToSeconds();
            var prevAction = ActionLog.Previous(gameActionToMove.Id);
            // Example: neighbours at 10:00 and 12:00, action edited to 11:30. The 12:00 action is
            // skipped, the walk stops at 10:00, and the result is "after 10:00".
            var actionBefore = ActionLog
                                .ReverseEnumerateFrom(prevAction!.Id)
                                .FirstOrDefault(a => gameActionToMove.GameTime.Period > a.GameTime.Period ||
                                                     gameActionTimeForMove >= a.GameTime.FloorTimeToSeconds() ||
                                                     a is IPhaseAction);

            // Nothing earlier qualified, so the action goes to the very start of the log.
            if (actionBefore == null)
            {
                return new GameActionRelativePosition(ActionLog.First!.Id, RelativeOrder.Before);
            }

            // The walk stopped at a phase marker later than the new time. The action would have to
            // pass the marker, so the move is rejected.
            if (gameActionToMove.GameTime.FloorTimeToSeconds() < actionBefore.GameTime.FloorTimeToSeconds())
            {
                throw ErrorCodes.Time.ActionCannotBeMovedOutOfPhase.Exception(Resources.Fixture_MoveGameActions_Action_cannot_be_moved_out_of_phase_);
            }

            // The stop point is in the same period, so the action goes straight after it.
            if (actionBefore.GameTime.Period == gameActionToMove.GameTime.Period)
            {
                return new GameActionRelativePosition(actionBefore.Id, RelativeOrder.After);
            }

            // The stop point is in an earlier period. The action goes before the stop point's
            // successor, the first action the walk had stepped past.
            return new GameActionRelativePosition(ActionLog.Next(actionBefore.Id)!.Id, RelativeOrder.Before);
        }

        /// <summary>
        /// Forward mirror of FindPositionBefore. It walks ahead from the next action, stops at a
        /// later period, at an action timed at or after the moving time, or at a phase marker.
        /// </summary>
        private GameActionRelativePosition FindPositionAfter(GameAction gameActionToMove)
        {
            var gameActionTimeForMove = gameActionToMove.GameTime.FloorTimeToSeconds();
            var nextAction = ActionLog.Next(gameActionToMove.Id);
            var actionAfter = ActionLog
                               .EnumerateFrom(nextAction!.Id)
                               .FirstOrDefault(a => gameActionToMove.GameTime.Period < a.GameTime.Period ||
                                                    gameActionTimeForMove <= a.GameTime.FloorTimeToSeconds() ||
                                                    a is IPhaseAction);

            // Nothing later qualified, so the action goes to the end of the log.
            if (actionAfter == null)
            {
                return new GameActionRelativePosition(ActionLog.Last!.Id, RelativeOrder.After);
            }

            // The stop point is a phase marker earlier than the new time. Moving past it would
            // leave the phase, so the move throws.
            if (gameActionToMove.GameTime.FloorTimeToSeconds() > actionAfter.GameTime.FloorTimeToSeconds())
            {
                throw ErrorCodes.Time.ActionCannotBeMovedOutOfPhase.Exception(Resources.Fixture_MoveGameActions_Action_cannot_be_moved_out_of_phase_);
            }

            if (actionAfter.GameTime.Period == gameActionToMove.GameTime.Period)
            {
                return new GameActionRelativePosition(actionAfter.Id, RelativeOrder.Before);
            }

            // The stop point is in a later period. The action goes after its predecessor, the last
            // action the walk had passed.
            return new GameActionRelativePosition(ActionLog.Previous(actionAfter.Id)!.Id, RelativeOrder.After);
        }

        #endregion

        #region Phases

        /// <summary>
        /// Only publishes the event. The time on the event is the phase start's current game time,
        /// read from the log.
        /// </summary>
        public void EditPhaseKickOff(int phaseId, TeamId teamKickedOff, DateTime timeStampUtc)
        {
            var phase = ActionLog.GetGameAction<PhaseStartedAction>(phaseId);

            var @event = new PhaseKickOffEditedEvent
            {
                GameActionId = phaseId,
                KickOffTeam = teamKickedOff,
                GameTime = EventTranslator.Translate(phase.GameTime),
                EditTimeUtc = timeStampUtc
            };

            PublishEvent(@event);
        }

        private void HandleEvent(PhaseSetupEvent @event)
        {
            // These events carry their own action id. It goes to UpdateIdIfGreater before the
            // action is added to the log.
            UpdateIdIfGreater(@event.ActionId);
            ActionLog.Add(new PhaseSetupAction(@event.ActionId, @event.GetTime(gameSetup.Rules)));
        }

        private void HandleEvent(PhaseSetupDeletedEvent @event)
        {
            // Removes only the setup action. Nothing linked to it is cleaned up here.
            ActionLog.Remove(@event.GameActionId);
        }

        private void HandleEvent(PhaseStartedEvent @event)
        {
            UpdateIdIfGreater(@event.ActionId);
            ActionLog.Add(new PhaseStartedAction(@event.ActionId, @event.GetTime(gameSetup.Rules)));
        }

        private void HandleEvent(PhaseEndedEvent @event)
        {
            UpdateIdIfGreater(@event.ActionId);
            ActionLog.Add(new PhaseEndAction(@event.ActionId, @event.GetTime(gameSetup.Rules)));
        }

        private void HandleEvent(PhaseEndEditedEvent @event)
        {
            var phaseEndActionExists = ActionLog.GetGameAction<PhaseEndAction>(@event.GameActionId);

            var oldGameTime = phaseEndActionExists.GameTime;

            // Only the time within the period is replaced. The period and actual time stay, and
            // the action is not repositioned.
            phaseEndActionExists.GameTime = new GameTime(
                oldGameTime.Period,
                @event.GameTime,
                oldGameTime.ActualTimeUtc);
        }

        private void HandleEvent(PhaseConfirmedEvent @event)
        {
            UpdateIdIfGreater(@event.ActionId);
            var confirmAction = new PhaseConfirmAction(@event.ActionId, @event.GetTime(gameSetup.Rules));
            // Links the confirmation to the most recent phase end in the log. First() throws if
            // the log holds no phase end.
            ActionLog.ReverseEnumerate().OfType<PhaseEndAction>().First().PhaseConfirm = confirmAction;
            ActionLog.Add(confirmAction);
        }

        private void HandleEvent(PeriodEndDeletedEvent @event)
        {
            var phaseEndActionExists = ActionLog.GetGameAction<PhaseEndAction>(@event.GameActionId);

            // Removes the linked confirmation together with the phase end, so no confirmation is
            // left without its end.
            if (phaseEndActionExists.PhaseConfirm != null)
            {
                ActionLog.Remove(phaseEndActionExists.PhaseConfirm.Id);
            }

            ActionLog.Remove(@event.GameActionId);
        }
        private void HandleEvent(GameFinishedEvent @event)
        {
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);

            AddGameAction(new GameFinish(@event.ActionId, gameTime));
        }

        private void HandleEvent(GameFinishEditedEvent @event)
        {
            var gameFinishAction = ActionLog.GetGameAction<GameFinish>(@event.GameActionId);
            var oldGameTime = gameFinishAction.GameTime;

            // Same rule as a phase end edit: the period and actual time are kept, and only the
            // time is replaced.
            gameFinishAction.GameTime = new GameTime(
                oldGameTime.Period,
                @event.GameTime,
                oldGameTime.ActualTimeUtc);
        }
        #endregion

        #region Shots

        internal void AddShot(GameTime gameTime, TeamId teamId)
        {
            // A plain shot carries no pitch location. The handler still translates the event's
            // PitchLocation, whatever it holds.
            var @event = new ShotAddedEvent
            {
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameActionId = GetNextGameActionId(),
                GameTime = EventTranslator.Translate(gameTime)!,
                TeamId = teamId
            };

            PublishEvent(@event);
        }

        private void HandleEvent(ShotAddedEvent @event)
        {
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);

            // The team object is looked up from the game setup by id. The shot holds the team, not
            // just its id.
            var shot = new Shot(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId))
            {
                PitchLocation = @event.PitchLocation.Translate(),
            };

            AddGameAction(shot);
        }

        internal void AddShotFromAction(GameTime gameTime, TeamId teamId, int causedByActionId)
        {
            // Both checks run before any event is published, so an invalid cause leaves the log
            // unchanged.
            ValidateShotCanBeCausedByAction(causedByActionId);
            ValidateActionTeam(teamId, causedByActionId);

            var causedByAction = ActionLog.GetGameAction<GameActionWithLocation>(causedByActionId);

            // If the causing action is confirmable and unconfirmed, it is confirmed first, at the
            // shot's actual time. That confirmation is published before the shot event.
            if (causedByAction is IConfirmable { IsConfirmed: false })
            {
                ConfirmGameAction(causedByActionId, gameTime.ActualTimeUtc);
            }

            // The shot copies its pitch location from the action that caused it.
            var @event = new ShotAddedFromActionEvent
            {
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameActionId = GetNextGameActionId(),
                GameTime = EventTranslator.Translate(gameTime),
                TeamId = teamId,
                PitchLocation = causedByAction.PitchLocation.Translate(),
                CausedByActionId = causedByActionId
            };

            PublishEvent(@event);
        }

        internal void AllocateShotToPlayer(int shotId, int playerId)
        {
            var shot = ActionLog.GetGameAction<Shot>(shotId);
            // The player must be active in the shot's own team, so a shot cannot go to a player
            // from the other side.
            shot.Team.ValidatePlayerIsActive(playerId);

            PublishEvent(new ShotAllocatedToPlayerEvent(Id, DateTime.UtcNow, shotId, playerId));
        }

        private void HandleEvent(ShotAllocatedToPlayerEvent @event)
        {
            ActionLog.GetGameAction<Shot>(@event.GameActionId).PlayerId = @event.PlayerId;
        }

        internal void AssignShotOutcome(int shotId, ShotOutcome shotOutcome)
        {
            var previousOutcome = ActionLog.GetGameAction<Shot>(shotId).ShotOutcome;
            // Repeating the current outcome publishes nothing and keeps any recorded outcome zone.
            if (previousOutcome != shotOutcome)
            {
                PublishEvent(new ShotOutcomeAssignedEvent
                {
                    GameActionId = shotId,
                    ShotOutcome = shotOutcome
                });

                // A changed outcome clears the zone, because a zone recorded for the old outcome
                // may not fit the new one.
                AssignShotOutcomeZone(shotId, null, null);
            }
        }

        private void HandleEvent(ShotOutcomeAssignedEvent @event)
        {
            ActionLog.GetGameAction<Shot>(@event.GameActionId).ShotOutcome = @event.ShotOutcome;
        }

        #endregion
    }
}
