/*
 * Keeps a live match's ordered log of action containers in step with edits and reports each change
 * through the change notifier. Adding, inserting, moving and removing actions goes through the
 * action log first; the affected container or container ids are then sent out. Moves also
 * recalculate scores when a scoring container is involved and refresh players on pitch when a
 * substitution is involved. Flags, confirmation and per-team kick-off tracking live here too,
 * along with the reset to a not-started game. Trading support decides whether newly added
 * confirmable actions start confirmed.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameActionRelativePosition = QuadeTra.LiveStats.Football.Hubs.Games.Models.GameActionRelativePosition;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Moves the containers holding the given actions so they sit next to the container of the
        /// target action. Several ids from one container collapse to a single entry in the set. For
        /// Before, the anchor becomes the container preceding the target, because the log only
        /// supports moving after an anchor. A null anchor is passed on as is.
        /// </summary>
        private void MoveGameActions(int[] gameActionIdsToMove, int targetId, RelativeOrder direction, bool isFinalMove)
        {
            var containersToMove = new HashSet<ActionContainer>(gameActionIdsToMove
                .Select(id => GetGameAction<GameAction>(id).Container));

            var containersToMoveIds = containersToMove.Select(c => c.Id).ToArray();
            var target = GetGameAction<GameAction>(targetId).Container;
            target = direction switch
            {
                RelativeOrder.Before => _actionLog.GetPreviousContainer(target.Id),
                _ => target
            };

            // The anchor cannot be one of the containers being moved. When it is, the anchor steps
            // back until it reaches a container that is not being moved.
            while (target != null && containersToMove.Contains(target))
            {
                target = _actionLog.GetPreviousContainer(target.Id);
            }

            // Relinks the containers after the anchor before any derived state is rebuilt, since
            // the score and player recalculations below read the reordered log.
            _actionLog.MoveActionContainersAfter(target?.Id, containersToMove);

            // Only moves of scoring containers can change the running scores, so other moves skip
            // the recalculation.
            if (containersToMove.OfType<IScoringContainer>().Any())
            {
                RecalculateScores();
            }

            // Substitution order determines who is on the pitch, so moving any substitution
            // container requires rebuilding both teams' line-ups.
            if (containersToMove.OfType<SubstitutionContainer>().Any())
            {
                UpdatePlayersOnPitch();
            }

            var aggregatedContainerIds = Array.Empty<int>();
            // For a move that is not final, the notification also carries the run of containers
            // that share the moved container's game time. If that run is made up only of the moved
            // containers, it carries nothing extra and an empty array is sent.
            if (!isFinalMove)
            {
                aggregatedContainerIds = FindActionsWithAsSameTimeForReorder(containersToMove.First().Id);

                if (aggregatedContainerIds.All(cId => containersToMoveIds.Contains(cId)))
                {
                    aggregatedContainerIds = Array.Empty<int>();
                }
            }

            _gameChangesNotifier.NotifyContainersMoved(target?.Id, containersToMoveIds, aggregatedContainerIds);
        }

        /// <summary>
        /// Returns the ids of the consecutive containers whose game time in whole seconds equals
        /// that of the given container. The backward walk stops at the first different time, and
        /// Last gives the furthest-back match. The forward walk from that point then collects the
        /// run. Example: with times 10, 30, 30, 30 and 45 and the fourth container passed in, the
        /// walk reaches the second, and the ids of the three at 30 seconds are returned.
        /// </summary>
        private int[] FindActionsWithAsSameTimeForReorder(int containerId)
        {
            var actionTime = _actionLog.GetContainer(containerId).GameTime.GameTimeSeconds;
            var container = _actionLog.ReverseEnumerateFrom(containerId)
                .TakeWhile(c => c.GameTime.GameTimeSeconds == actionTime)
                .Last();

            var nextEventInTheGame = _actionLog.EnumerateFrom(container.Id)
                .TakeWhile(c => c.GameTime.GameTimeSeconds == actionTime).Select(c => c.Id).ToArray();

            return nextEventInTheGame;
        }

        private void UpdatePlayersOnPitch()
        {
            // Reads the aggregator's current line-up for this fixture and applies each team's
            // players and goalkeeper separately.
            PlayersOnPitch playersOnPitch = _playersOnPitchAggregator.GetLatestPlayersOnPitch(FixtureId);

            UpdateTeamPlayersOnPitch(_teamOne, playersOnPitch.TeamOnePlayers, playersOnPitch.TeamOneGoalkeeper);
            UpdateTeamPlayersOnPitch(_teamTwo, playersOnPitch.TeamTwoPlayers, playersOnPitch.TeamTwoGoalkeeper);
        }

        private void UpdateTeamPlayersOnPitch(Models.Team team, int[] playersOnPitch, int? activeGoalKeeper)
        {
            // Both setters run before the check, so the players and the goalkeeper are both stored
            // even when only one of them changed. A notification goes out only when at least one
            // setter reports a change.
            bool hasPlayerStateChanged = team.SetPlayersOnPitch(playersOnPitch);
            bool hasGoalkeeperChanged = team.SetActiveGoalKeeper(activeGoalKeeper);

            if (hasPlayerStateChanged || hasGoalkeeperChanged)
            {
                _gameChangesNotifier.NotifyPlayerOnPitchChanged(team.Id, playersOnPitch, activeGoalKeeper);
            }
        }

        internal void ModifyGameActionUserFlag(int gameActionId, bool isFlagged)
        {
            // The flag belongs to the container, not the action, so every action sharing that
            // container shows the same flag. The updated container is sent whichever way the flag
            // moved.
            ActionContainer container = this.GetGameAction<GameAction>(gameActionId).Container;
            if (isFlagged)
            {
                container.AddUserFlag();
            }
            else
            {
                container.RemoveUserFlag();
            }
            _gameChangesNotifier.NotifyContainerUpdated(container);
        }

        internal void ReFlagActions(Event @event)
        {
            // While rebootstrapping, reflagging is skipped entirely and no container notification
            // is sent.
            if (IsRebootstrapping)
            {
                return;
            }

            // The flagger gets the container of the event's action as the updated one, or null
            // when the event is not an action event or its action is no longer in the log. It
            // returns the ids of the containers whose flags changed.
            var modifiedContainerIds = _actionContainerFlagger.UpdateContainerFlags(GetGameContext(TryGetContainer(@event)));
            if (modifiedContainerIds.Count == 0)
            {
                return;
            }

            NotifyFlaggedContainers(modifiedContainerIds);
        }

        private void NotifyFlaggedContainers(ICollection<int> modifiedContainerIds)
        {
            if (modifiedContainerIds.Count == 0)
            {
                return;
            }

            // Looks up every container whose id is in the modified set and sends them together in
            // one notification.
            ActionContainer[] flaggedGameActionContainers = _actionLog.GetContainers<ActionContainer>(c => modifiedContainerIds.Contains(c.Id));
            _gameChangesNotifier.NotifyContainersUpdated(flaggedGameActionContainers);
        }

        private GameContext GetGameContext(ActionContainer updatedContainer = null)
        {
            return new GameContext(FixtureId, _rules, _actionLog, updatedContainer);
        }

        private ActionContainer TryGetContainer(Event @event)
        {
            // Only game action events carry an action id. Every other event yields null, so flag
            // checks run without a specific updated container.
            if (@event is not GameActionEvent gameActionEvent)
            {
                return null;
            }

            var action = _actionLog.TryGetAction<GameAction>(gameActionEvent.GameActionId);
            return action?.Container;
        }

        private void NotifyPlayersUpdated()
        {
            _gameChangesNotifier.NotifyPlayersInformationUpdated(_teamOne.Players, _teamTwo.Players);
        }

        private void NotifyTeamsUpdated()
        {
            _gameChangesNotifier.NotifyTeamsUpdated(_teamOne, _teamTwo);
        }

        private void RemoveActionFromContainer(int actionId)
        {
            // Removing the action hands back the container that held it. An emptied container is
            // dropped from the log and reported as removed; otherwise it is reported as updated.
            var container = _actionLog.RemoveGameAction(actionId);
            if (container.IsEmpty)
            {
                _actionLog.RemoveActionContainer(container);
                _gameChangesNotifier.NotifyContainerRemoved(container.Id);
                return;
            }

            _gameChangesNotifier.NotifyContainerUpdated(container);
        }

        private void AddGameAction<TGameAction>(TGameAction gameAction) where TGameAction : GameAction, IContainerMasterAction
        {
            // A confirmable action that is not yet confirmed becomes confirmed when trading
            // features are off and stays unconfirmed when they are on. Actions that arrive already
            // confirmed are left alone.
            if (gameAction is IConfirmable { IsConfirmed: false } confirmableAction)
            {
                confirmableAction.IsConfirmed = !_tradingFeaturesEnabled;
            }

            // An action with no container gets a new one through the log and is reported as added.
            // Otherwise it joins its existing container, which is reported as updated.
            if (gameAction.Container == null)
            {
                _actionLog.AddActionAndContainer(gameAction);
                _gameChangesNotifier.NotifyContainerAdded(gameAction.Container);
                return;
            }

            _actionLog.AddAction(gameAction);
            _gameChangesNotifier.NotifyContainerUpdated(gameAction.Container);
        }

        private void AddGameActionBefore<TGameAction>(TGameAction gameAction, int targetId) where TGameAction : GameAction, IContainerMasterAction
        {
            if (gameAction is IConfirmable { IsConfirmed: false } confirmableAction)
            {
                confirmableAction.IsConfirmed = !_tradingFeaturesEnabled;
            }

            // A new container is placed directly before the container of the target action. The
            // action is registered in the log before its wrapping container is inserted.
            if (gameAction.Container == null)
            {
                var relativeGameAction = this.GetGameAction<GameAction>(targetId);
                var relativePosition = new RelativePosition
                {
                    ContainerId = relativeGameAction.Container.Id,
                    Order = RelativeOrder.Before
                };

                _actionLog.AddAction(gameAction);
                _actionLog.InsertContainer(gameAction.WrapInContainer(), relativePosition);
                _gameChangesNotifier.NotifyContainerInserted(gameAction.Container, relativePosition);
                return;
            }

            _actionLog.AddAction(gameAction);
            _gameChangesNotifier.NotifyContainerUpdated(gameAction.Container);
        }

        private TGameAction GetGameAction<TGameAction>(int gameActionId) where TGameAction : GameAction
            => _actionLog.GetAction<TGameAction>(gameActionId);

        private TGameAction[] GetGameActions<TGameAction>(IEnumerable<int> gameActionIds) where TGameAction : GameAction
            => gameActionIds.Select(id => _actionLog.GetAction<TGameAction>(id)).ToArray();

        /// <summary>
        /// Applies the caller's change to the action and then always reports the action's container
        /// as updated, even when the change altered nothing.
        /// </summary>
        private void UpdateGameAction<TGameAction>(int gameActionId, Action<TGameAction> update) where TGameAction : GameAction
        {
            var action = GetGameAction<TGameAction>(gameActionId);
            update(action);
            _gameChangesNotifier.NotifyContainerUpdated(action.Container);
        }

        private void UpdateGameAction<TGameAction>(TGameAction gameAction, Action<TGameAction> update) where TGameAction : GameAction
        {
            update(gameAction);
            _gameChangesNotifier.NotifyContainerUpdated(gameAction.Container);
        }

        private void UpdateGameActionAs<TAction>(int gameActionId, Action<TAction> update) where TAction : class
        {
            // Does nothing when the id is unknown or the action is not a TAction. In that case no
            // notification is sent either.
            var action = _actionLog.TryGetAction(gameActionId);
            if (action is not TAction)
            {
                return;
            }

            UpdateGameActionAs(action, update);
        }

        /// <summary>
        /// Reports the container as updated only after the update delegate has run on the action
        /// cast to TAction.
        /// </summary>
        private void UpdateGameActionAs<TAction>(GameAction gameAction, Action<TAction> update) where TAction : class
        {
            if (gameAction is not TAction action)
            {
                return;
            }

            update(action);
            _gameChangesNotifier.NotifyContainerUpdated(gameAction.Container);
        }

        /// <summary>
        /// Returns the game to a not-started state with default details, an empty score, two empty
        /// teams, no rules and no officials or statisticians. The scheduled time becomes the
        /// current UTC time.
        /// </summary>
        private void Reset()
        {
            _lastPersonId = 0;
            _gameDetails = GameDetails.GetDefault(_fixtureConfiguration.IsConferenceGameEnabled, _fixtureConfiguration.IsNeutralVenueEnabled, EventTranslator.Translate(_fixtureConfiguration.DefaultTemperatureUnit));
            _gameDetails.ScheduledOn = DateTime.UtcNow;
            _gameState = GameState.NotStarted;
            _statsCaptureStatus = new StatsCaptureStatus
            {
                StatsCaptureStates = EventTranslator.Translate(Domain.Events.StatsTypes.None)
            };
            // The risk list has eleven entries: one video review entry with no team, followed by
            // goal, red card, yellow card, corner and penalty for each team.
            _actionRiskStatus = new ActionRiskStatus
            {
                Risks = new[]
                {
                    new ActionRiskState
                    {
                        TeamId = TeamId.None, ActionRiskType = ActionRiskType.VideoReview
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamOne, ActionRiskType = ActionRiskType.Goal
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamOne, ActionRiskType = ActionRiskType.CardRed
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamOne, ActionRiskType = ActionRiskType.CardYellow
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamOne, ActionRiskType = ActionRiskType.Corner
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamOne, ActionRiskType = ActionRiskType.Penalty
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamTwo, ActionRiskType = ActionRiskType.Goal
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamTwo, ActionRiskType = ActionRiskType.CardRed
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamTwo, ActionRiskType = ActionRiskType.CardYellow
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamTwo, ActionRiskType = ActionRiskType.Corner
                    },
                    new ActionRiskState
                    {
                        TeamId = TeamId.TeamTwo, ActionRiskType = ActionRiskType.Penalty
                    }
                },
                VarRiskStatus = new VarRiskStatus()
            };
            _gamePhase = null;
            _gamePhaseState = null;
            _gameClock = new Clock();
            _currentScore = new Score();
            _teamOne = new Models.Team { Id = TeamId.TeamOne };
            _teamTwo = new Models.Team { Id = TeamId.TeamTwo };
            _rules = null;
            _officials = Array.Empty<Official>();
            _teamInPossession = TeamId.None;
            _ballLocation = null;
            _latestGameDelayMessage = new GameDelayMessage(TimeSpan.Zero, GameDelayReason.None);
            statisticians = Array.Empty<Statistician>();

            // Trading is on only when the active license lists the trading feature set option. A missing
            // provider, license or option list leaves it off.
            _tradingFeaturesEnabled =
                _activeLicenseProvider
                    ?.GetActiveLicense()
                    ?.LicenseOptions
                    ?.FirstOrDefault(l => l.Name == Licensing.Contracts.LicenseOptionName.EnableTradingFeatureSet) != null;
        }

        /// <summary>
        /// Sets the last person id to the highest id among officials, both teams' staff and both
        /// teams' players. Null collections are skipped, and DefaultIfEmpty makes the result 0 when
        /// there are no people. Example: officials 3 and 5 and players 7 and 12 give 12.
        /// </summary>
        private void DetectLastPersonId()
        {
            IEnumerable<int> GetPersonIds(IEnumerable<Person>[] collections)
            {
                return collections.Where(c => c != null).SelectMany(c => c).Select(p => p.Id);
            }

            _lastPersonId = GetPersonIds(new IEnumerable<Person>[]
            {
                _officials,
                _teamOne?.Staff,
                _teamTwo?.Staff,
                _teamOne?.Players,
                _teamTwo?.Players
            }).DefaultIfEmpty().Max();
        }

        /// <summary>
        /// TeamId.None yields null instead of a team; any value outside the three known ones throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private Models.Team GetTeam(TeamId teamId) =>
            teamId switch
            {
                TeamId.TeamOne => _teamOne,
                TeamId.TeamTwo => _teamTwo,
                TeamId.None => null,
                _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, $"Unexpected {nameof(TeamId)} value: {teamId}.")
            };

        /// <summary>
        /// Returns false with a null player when either id is missing or the team has no player
        /// with that id.
        /// </summary>
        private bool TryGetPlayer(TeamId? teamId, int? playerId, out Player player)
        {
            return (player = teamId.HasValue && playerId.HasValue
                ? GetTeam(teamId.Value).GetPlayer(playerId.Value)
                : null) != null;
        }

        private TeamMember FindTeamMember(TeamId teamId, int? teamMemberId)
        {
            // A null member id returns null without looking up the team.
            if (teamMemberId == null)
            {
                return null;
            }
            var team = GetTeam(teamId);

            return team.GetTeamMember(teamMemberId.Value);
        }

        /// <summary>
        /// Add adds one goal and any other action removes one. The change goes to every scoring
        /// container from fromContainer onward, so the running scores after it stay consistent.
        /// </summary>
        private void ChangeScoreOnScoringContainers(TeamId teamId, GoalHandlingAction scoreChange, ActionContainer fromContainer)
        {
            // Example: removing a TeamOne goal scored in a container showing 2-1 applies -1 to it
            // and to each later scoring container, and each one is reported as updated.
            var point = scoreChange == GoalHandlingAction.Add ? 1 : -1;

            foreach (var container in _actionLog.EnumerateScoringContainersFrom(fromContainer))
            {
                container.Score.ChangeScore(teamId, point);
                _gameChangesNotifier.NotifyContainerUpdated((ActionContainer) container);
            }
        }

        private void InsertGameAction<TGameAction>(TGameAction gameAction,
            GameActionRelativePosition gameActionRelativePosition)
            where TGameAction : GameAction, IContainerMasterAction
        {
            // The action is always added to the log. Only an action without a container gets a new
            // container, placed relative to the container of the referenced action.
            _actionLog.AddAction(gameAction);

            if (gameAction.Container == null)
            {
                InsertContainer(gameActionRelativePosition, gameAction.WrapInContainer());
            }
        }

        private void InsertContainer(
            GameActionRelativePosition gameActionRelativePosition,
            ActionContainer container)
        {
            // The position is given by an action id and becomes a container position by resolving
            // that action's container.
            var relativeGameAction = _actionLog.GetAction<GameAction>(gameActionRelativePosition.GameActionId);
            var relativePosition = new RelativePosition
            {
                ContainerId = relativeGameAction.Container.Id,
                Order = gameActionRelativePosition.Order
            };

            _actionLog.InsertContainer(container, relativePosition);
            _gameChangesNotifier.NotifyContainerInserted(container, relativePosition);
        }

        private void SetPhaseTeamKickingOffTeam(TeamId kickingOffTeam, Phase phase)
        {
            // Extra time keeps its own kick-off team. Every other phase type shares the regular
            // field.
            if (phase.Type == PhaseType.ExtraTime)
            {
                _extraTimePhaseKickingOffTeam = kickingOffTeam;
            }
            else
            {
                _regularPhaseKickingOffTeam = kickingOffTeam;
            }
        }

        /// <summary>
        /// Shootouts have no kicking-off team. For other phases, an odd phase number returns the
        /// team stored for that phase type, and an even number returns its opponent. Example: phase
        /// number 1 gives the stored team, and phase number 2 gives the other team.
        /// </summary>
        private TeamId GetTeamKickingOffOnHalfStart(Phase phase)
        {
            if (phase.Type == PhaseType.Shootout)
            {
                return TeamId.None;
            }

            var isAnOddHalfOfPhase = phase.Number % 2 == 0;
            var firstHalfKickingOffTeam = phase.Type == PhaseType.ExtraTime ? _extraTimePhaseKickingOffTeam : _regularPhaseKickingOffTeam;

            if (!isAnOddHalfOfPhase)
            {
                return firstHalfKickingOffTeam;
            }

            return firstHalfKickingOffTeam.Opponent();
        }

        internal void ConfirmGameAction(int gameActionId)
        {
            // The action must implement IConfirmable, or the cast throws. The container update is
            // sent after the flag is set.
            UpdateGameAction<GameAction>(gameActionId, g => ((IConfirmable)g).IsConfirmed = true);
        }

        internal void TradingSupportChanged(bool enabled)
        {
            // Only actions added after this call are affected. Actions already in the log keep
            // their confirmation state.
            _tradingFeaturesEnabled = enabled;
        }
    }
}
