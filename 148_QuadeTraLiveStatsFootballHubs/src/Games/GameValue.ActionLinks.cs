/*
 * Deletes game actions and undoes their effects on scores, player stats and linked actions,
 * manages the two-way cause/effect links between actions, lists action-log containers that can be
 * linked, and builds game state from pre-game setup. DeleteGameAction picks a path by action type:
 * goals, bookings with a team member and free kicks go to their own delete methods and return,
 * while the other types fall through to container removal and recalculation of both teams' section
 * stats and the scores. The linking queries share one pattern: they scan every container in the
 * action log, keep those that are not yet linked (or, with includeLinkedToSelf, linked to the
 * given action), and convert the survivors to models. Initialize resets the bootstrap event and
 * state and creates a fresh action log before translating the pre-game setup.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.Logging;
using System;
using System.Linq;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameValue>();

        #region Delete/Undo

        public void DeleteGameAction(int gameActionId)
        {
            // The action is fetched as the base type so the switch below can choose a path by its
            // runtime type.
            var gameAction = GetGameAction<GameAction>(gameActionId);
            switch (gameAction)
            {
                // These three branches return, so the shared removal and recalculation at the end
                // of the method does not run for them; DeleteGoal does its own removal and
                // recalculation.
                case Goal _:
                    DeleteGoal(gameActionId);
                    return;

                // A booking with no team member matches no case and is only removed, followed by
                // recalculation.
                case Booking booking when booking.TeamMember != null:
                    DeleteBooking(gameActionId);
                    return;
                case FreeKick fk:
                    DeleteFreeKick(fk.Id.Value);
                    return;

                // The action that caused this shot has its completed flag cleared, then the shot
                // itself is removed below.
                case Shot shot when shot.IsCausedByAction:
                    UpdateGameActionAs<ICompletableByAction>(shot.CausedByAction.Id.GetValueOrDefault(),
                        sourceAction => { sourceAction.IsCompletedByAction = false; });
                    break;

                // UpdatePlayersOnPitch runs before RemoveActionFromContainer, so it sees the log
                // while the goalkeeper change is still in it.
                case GoalKeeperChange _:
                    UpdatePlayersOnPitch();
                    break;

                case InjuryTime injuryTime:
                    DeleteInjuryTime(injuryTime);
                    break;
            }

            RemoveActionFromContainer(gameActionId);

            // Both teams are recalculated because the removed action can belong to either side,
            // and the scores are rebuilt afterwards.
            RecalculateTeamSectionStats(TeamId.TeamOne);
            RecalculateTeamSectionStats(TeamId.TeamTwo);
            RecalculateScores();
        }

        public void DeleteGoal(int gameActionId)
        {
            var deletedGoalAction = GetGameAction<Goal>(gameActionId);

            // Player notification is sent only when ChangePlayerGoalsCount reports that a count
            // changed.
            if (ChangePlayerGoalsCount(deletedGoalAction, GoalHandlingAction.Remove))
            {
                NotifyPlayersUpdated();
            }

            var teamId = deletedGoalAction.TeamId;
            // A goal with no team changes neither the current score nor the scoring containers.
            if (teamId != TeamId.None)
            {
                // The scoring team loses one goal; for example, a 2-1 lead for team one becomes
                // 1-1.
                _currentScore.ChangeScore(teamId, -1);
                _gameChangesNotifier.NotifyScoreChanged(_currentScore);

                ChangeScoreOnScoringContainers(teamId, GoalHandlingAction.Remove, deletedGoalAction.Container);
            }

            if (deletedGoalAction.IsCausedByAction)
            {
                UpdateGameActionAs<ICompletableByAction>(deletedGoalAction.CausedByAction.Id.GetValueOrDefault(),
                    sourceAction => { sourceAction.IsCompletedByAction = false; });
            }

            // The action this goal caused, if any, loses its cause link; a null EffectActionId
            // makes this a no-op.
            SetCausedByActionAndNotify(deletedGoalAction.EffectActionId, null);
            RemoveActionFromContainer(gameActionId);
            RecalculateTeamSectionStats(TeamId.TeamOne);
            RecalculateTeamSectionStats(TeamId.TeamTwo);
            RecalculateScores();
            // Golden goal state is re-evaluated only after the scores have been recalculated.
            UpdateGoldenGoalState();
        }

        #endregion Delete/Undo

        #region Management

        /// <summary>
        /// Only ITakeable actions get new taken details; for any other type the update delegate
        /// changes nothing.
        /// </summary>
        internal void TakeGameAction(int gameActionId, GameTime gameTime, Location ballLandingLocation)
        {
            UpdateGameAction<GameAction>(gameActionId,
                action =>
                {
                    if (action is ITakeable takeable)
                    {
                        takeable.TakenDetails = new TakenDetails { BallLandingLocation = ballLandingLocation, TakenGameTime = gameTime };
                    }
                });
        }

        /// <summary>
        /// Only IHoldable actions have their hold flag set; for any other type the delegate has no
        /// effect.
        /// </summary>
        public void ChangeActionOnHold(int gameActionId, bool isOnHold)
        {
            UpdateGameAction<GameAction>(gameActionId,
                action =>
                {
                    if (action is IHoldable holdable)
                    {
                        holdable.IsOnHold = isOnHold;
                    }
                });
        }

        /// <summary>
        /// Returns early when the cause is unchanged, including when both the old and the new cause
        /// are null. For example, moving from cause 5 to cause 7 clears action 5's effect link and
        /// then sets action 7's.
        /// </summary>
        private void UpdateCausedLinkAndNotifyCausedByAction(IEffect effectAction, int? causedByActionId)
        {
            var previousCausedByActionId = effectAction.CausedByAction?.Id;
            if (previousCausedByActionId == causedByActionId)
            {
                return;
            }

            // The old cause is unlinked first so it stops pointing at this effect before a new
            // cause is attached, or when the cause is cleared.
            RemoveCausedLinkAndNotifyCausedByAction(effectAction);
            if (causedByActionId.HasValue)
            {
                SetCausedLinkAndNotifyCausedByAction(effectAction, causedByActionId.Value);
            }
        }

        /// <summary>
        /// Sets both directions of the link: the effect's cause and the cause's effect.
        /// </summary>
        private void SetCauseEffectLinkAndNotifyActions(int effectActionId, int causedByActionId)
        {
            var effectAction = GetGameAction<GameAction>(effectActionId);
            var causedByAction = GetGameAction<GameAction>(causedByActionId);
            UpdateGameActionAs<IEffect>(effectAction, e => { e.CausedByAction = causedByAction; });
            UpdateGameActionAs<ICause>(causedByAction, b => { b.EffectAction = effectAction; });
        }

        /// <summary>
        /// The cause's effect link is updated through the notify path before the effect's own
        /// CausedByAction is assigned.
        /// </summary>
        private void SetCausedLinkAndNotifyCausedByAction(IEffect effectAction, int causedByActionId)
        {
            var causedByAction = GetGameAction<GameAction>(causedByActionId);

            SetEffectActionAndNotify(causedByAction, effectAction as GameAction);
            effectAction.CausedByAction = causedByAction;
        }

        private void RemoveCausedLinkAndNotifyCausedByAction(IEffect effectAction)
        {
            var previousCausedByGameAction = effectAction.CausedByAction;
            SetEffectActionAndNotify(previousCausedByGameAction, null);
            effectAction.CausedByAction = null;
        }

        /// <summary>
        /// This overload takes the action object; the overloads below take a nullable id and return
        /// when it is null.
        /// </summary>
        private void SetEffectActionAndNotify(GameAction actionToUpdate, GameAction effectAction)
        {
            UpdateGameActionAs<ICause>(actionToUpdate, b => { b.EffectAction = effectAction; });
        }

        private void SetCausedByActionAndNotify(int? actionToUpdateId, GameAction causedByAction)
        {
            if (!actionToUpdateId.HasValue)
            {
                return;
            }

            UpdateGameActionAs<IEffect>(actionToUpdateId.Value, a => { a.CausedByAction = causedByAction; });
        }

        private void SetEffectActionAndNotify(int? actionToUpdateId, GameAction effectAction)
        {
            if (!actionToUpdateId.HasValue)
            {
                return;
            }

            UpdateGameActionAs<ICause>(actionToUpdateId.Value, a => { a.EffectAction = effectAction; });
        }

        public ActionContainer[] GetVarableContainersInSamePhase(int actionId, bool includeLinkedToSelf)
        {
            // The phase comes from the game time of the given action's container. The unlinked
            // test itself is in PhaseActionFilter.IsUnlinkedInPhase.
            var filter = new PhaseActionFilter
            {
                phase = _actionLog.GetAction(actionId).Container.GameTime.Phase,
                actionId = actionId,
                includeLinkedToSelf = includeLinkedToSelf
            };
            return _actionLog.GetContainers()
                             .Where(filter.IsUnlinkedInPhase)
                             .Select(c => c.ToModel()).ToArray();
        }

        public ActionContainer[] GetUnassignedInjuriesForLinking(int actionId, bool includeLinkedToSelf)
        {
            // Unlike the other linking queries, this one does not filter by phase. It keeps only
            // off-pitch injuries that are unlinked, or linked to actionId when includeLinkedToSelf
            // is set.
            return _actionLog.GetContainers()
                             .Where(c =>
                               {
                                   if (c is InjuryContainer ic)
                                   {
                                       return ic.Injury.EffectActionId == null || (includeLinkedToSelf && ic.Injury.EffectActionId == actionId)
                                           ? ic.Injury.IsOffPitch
                                           : false;
                                   }

                                   return false;
                               })
                             .Select(c => c.ToModel())
                             .ToArray();
        }

        public ActionContainer[] GetUnassignedScoringActionsForLinking(int actionId, TeamId teamId,
                                                                       bool includeLinkedToSelf)
        {
            var action = _actionLog.GetAction(actionId);
            var phase = action.Container.GameTime.Phase;
            return _actionLog.GetContainers()
                             .Where(c =>
                               {
                                   // Containers without a game time give null here and so never
                                   // match the phase.
                                   if (c.GameTime?.Phase == phase)
                                   {
                                       if (c is GoalContainer gc)
                                       {
                                           // A goal qualifies when it is unlinked, or linked to
                                           // this action when allowed, and belongs to the
                                           // requested team.
                                           if (gc.Goal.EffectActionId == null || (includeLinkedToSelf && gc.Goal.EffectActionId == actionId))
                                           {
                                               if (gc.Goal.TeamId == teamId)
                                               {
                                                   return true;
                                               }
                                           }
                                       }

                                       if (c is PenaltyContainer pc)
                                       {
                                           // Penalties use the same rule as goals.
                                           if (pc.Penalty.EffectActionId == null || (includeLinkedToSelf && pc.Penalty.EffectActionId == actionId))
                                           {
                                               return pc.Penalty.TeamId == teamId;
                                           }
                                       }
                                   }

                                   return false;
                               })
                             .Select(c => c.ToModel())
                             .ToArray();
        }

        public ActionContainer[] GetCardsForLinking(int actionId, TeamId teamId, bool includeLinkedToSelf)
        {
            var action = _actionLog.GetAction(actionId);
            var phase = action.Container.GameTime.Phase;
            return _actionLog.GetContainers()
                             .Where(c =>
                               {
                                   if (c.GameTime?.Phase == phase)
                                   {
                                       // A card qualifies when it is in the same phase and team,
                                       // is not for a staff member, was not given during a period
                                       // break, and is unlinked or linked to this action when
                                       // allowed.
                                       if (c is BookingContainer bc && bc.Booking.TeamId == teamId)
                                       {
                                           // Bookings without a team member pass the staff check.
                                           if (bc.Booking.TeamMemberId == null || !IsStaff(bc.Booking.TeamId, bc.Booking.TeamMemberId))
                                           {
                                               if (!IsContainerInPeriodBreak(bc.Id))
                                               {
                                                   if (bc.Booking.EffectActionId == null || (includeLinkedToSelf && bc.Booking.EffectActionId == actionId))
                                                   {
                                                       return true;
                                                   }
                                               }
                                           }
                                       }
                                   }

                                   return false;
                               })
                             .Select(c => c.ToModel())
                             .ToArray();
        }

        /// <summary>
        /// Returns false for a null member id or a missing team, and otherwise true only when the
        /// id matches a staff entry.
        /// </summary>
        private bool IsStaff(TeamId teamId, int? teamMemberId)
        {
            if (teamMemberId == null)
            {
                return false;
            }

            var team = GetTeam(teamId);

            return team?.Staff.FirstOrDefault(s => s.Id == teamMemberId.Value) != null;
        }

        private bool IsContainerInPeriodBreak(int containerId)
        {
            // Walks back from the container to the nearest phase container to find which phase
            // boundary comes before it.
            var container = _actionLog.ReverseEnumerateFrom(containerId)
                                      .FirstOrDefault(c => c is IPhaseContainer);

            if (container == null)
            {
                // With no phase container before it, the container is treated as being in a break.
                return true;
            }

            // The container counts as in play only when the nearest earlier phase container is a
            // phase start or game start; any other phase container type marks a break.
            return !(container is PhaseStartContainer || container is GameStartContainer);
        }

        #endregion Management

        #region Actions in Game

        public void WaitUntilBootstrapCompleted()
        {
            // Blocks the calling thread until the bootstrap event is signalled; Initialize resets
            // the event, so calls made after it wait for the next signal.
            _bootstrapEvent.WaitOne();
        }

        #endregion Actions in Game

        #region Initialization and Cleanup

        private void Initialize()
        {
            // The event is reset before the state is rebuilt, so waiters do not proceed while the
            // new log and details are being set up.
            _bootstrapEvent.Reset();
            Reset();
            _actionLog = new GameActionLog();

            // When there is no pre-game setup, the method leaves only the reset state and an empty
            // action log.
            var preGameData = _preGameSetup;

            if (preGameData != null)
            {
                try
                {
                    var preGameTranslator = new PreGameDataTranslator(preGameData, _fixtureConfiguration);

                    // The values are assigned one at a time, so an exception can leave some of
                    // these fields set from the new setup.
                    _gameDetails = preGameTranslator.TranslateGameDetails();
                    _rules = preGameTranslator.TranslateGameRules();
                    _officials = preGameTranslator.TranslateOfficials();
                    _teamOne = preGameTranslator.GetTeamOne();
                    _teamTwo = preGameTranslator.GetTeamTwo();
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failed to convert pregame setup to game value model");
                    // After logging the error, Reset runs again, so a failed translation leaves
                    // the game in its reset state.
                    Reset();
                }
            }
        }

        /// <summary>
        /// Stores the kicking-off team for the current phase and then tells listeners through the
        /// game changes notifier.
        /// </summary>
        public void SetCurrentPhaseTeamKickingOffAndNotify(TeamId teamId)
        {
            _currentPhaseTeamKickingOffGame = teamId;
            _gameChangesNotifier.NotifyCurrentPhaseKickOffTeamChanged(teamId);
        }

        #endregion Initialization and Cleanup
    }
}
