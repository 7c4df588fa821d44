/*
 * Keeps the hub-side view model of one basketball match up to date and builds complete snapshots
 * of it for clients. Actions are looked up by id in `_actions`, and each action points to its
 * container. `_actionsLog` holds those containers in order and is used to add, insert, move and
 * reorder them, and to recompute the scores. Changes are reported through `Events` or the
 * container and scoreboard raise helpers, so listeners learn of each change. Rebootstrapping has a
 * fixed order: `StartRebootstrapping` clears the state before replay, and `FinishRebootstrapping`
 * signals `_bootstrapEvent`, which releases `WaitUntilBootstrapCompleted` callers, and then
 * recalculates data derived from the whole log.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;
using QuadeTra.Logging;
using Id = QuadeTra.LiveStats.Basketball.DataContracts.Id;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        /// <summary>
        /// Replaces each listed action's flag set with the mapped DTO flags rather than merging
        /// them, then re-raises that action's container. Two actions in the same container
        /// therefore cause two updates for it. An empty flag list clears all flags on the action.
        /// </summary>
        public void ModifyGameActionsFlags(IEnumerable<GameActionFlagsDto> actionsWithFlags)
        {
            foreach (var eventFlags in actionsWithFlags)
            {
                var action = _actions.GetAction(eventFlags.GameActionId);

                action.Flags = eventFlags.Flags.Select(flag => GetFlagViewModel(action, flag)).ToArray();

                RaiseContainerUpdated(action.Container);
            }
        }

        /// <summary>
        /// Player-related flags carry the action's player shirt number and full name, both null
        /// when the action has no player. An unrecognised flag value throws
        /// `ArgumentOutOfRangeException`, which stops `ModifyGameActionsFlags` partway, and actions
        /// handled before that point keep their new flags.
        /// </summary>
        private static FlagViewModel GetFlagViewModel(ActionViewModel action, GameActionFlagDto flag)
        {
            return flag switch
            {
                GameActionFlagDto.User => FlagViewModel.User(),
                GameActionFlagDto.PlayerNotOnCourt => FlagViewModel.PlayerNotOnCourt(action.Player?.ShirtNumber, action.Player?.FullName),
                GameActionFlagDto.MissingRebound => FlagViewModel.MissingRebound(),
                GameActionFlagDto.InvalidFreeThrowTeam => FlagViewModel.InvalidFreeThrowTeam(),
                GameActionFlagDto.FreeThrowNotLinkedToFoul => FlagViewModel.FreeThrowNotLinkedToFoul(),
                GameActionFlagDto.PlayerAlreadyOnCourt => FlagViewModel.PlayerAlreadyOnCourt(action.Player?.ShirtNumber, action.Player?.FullName),
                GameActionFlagDto.RegisteredAheadGameClock => FlagViewModel.RegisteredAheadGameClock(),
                GameActionFlagDto.InvalidBallPossessionForGivenAction => FlagViewModel.InvalidBallPossessionForGivenAction(),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Builds a full snapshot for a client. The player and member lists are copied into new
        /// arrays. Game actions come from `GetContainers(true)`, the flag that
        /// `GetContainerReorderInfo` passes by name as `reverse`. Shot markers cover only the
        /// current period. Team 2 always starts on the side opposite to the ruleset's default side
        /// for team 1.
        /// </summary>
        public MatchViewModel ConstructViewModel()
        {
            // The ruleset is fetched once and used for both the configuration and the starting
            // team sides, so the two stay consistent within one snapshot.
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
            return new MatchViewModel
            {
                Id = GeneralGameInfo.Id.ToHubId(),
                MatchId = GeneralGameInfo.GameNumber,
                FixtureId = FixtureId,
                ScheduledDate = _matchScheduledDate,
                State = MatchState.ToHubGameState(MatchFinish),
                GameTime = _gameTime,
                Team1Scoreboard = _team1.Scoreboard,
                Team2Scoreboard = _team2.Scoreboard,
                Team1Players = _team1.Players.ToArray(),
                Team1Members = _team1.Members.ToArray(),
                Team2Players = _team2.Players.ToArray(),
                Team2Members = _team2.Members.ToArray(),
                GameActions = _actionsLog.GetContainers(true),
                GameMessage = _gameMessagesManager.CurrentMessage,
                ShotMarkers = _actionsLog.GetFieldGoalShotMarkers(_gameTime.Period),
                GameRules = _gameRules.ToHubGameRules(),
                LicenseDetails = _licenseOptions.ToHubLicenseDetailedInfo(),
                AndOneSituationModel = _andOneSituationModel,
                ScoreStatus = _scoreStatus,
                SpectatorsCount = SpectatorsCount,
                Comments = _comments,
                Configuration = GetMatchConfiguration(gameRuleset),
                PeriodShootingDirections = _shootingDirectionsMap.GetPeriodShootingDirections(),
                TeamSide = new TeamSideViewModel
                {
                    Team1Side = gameRuleset.Game.Configuration.DefaultTeamSide.ToEventLocation(),
                    Team2Side = gameRuleset.Game.Configuration.DefaultTeamSide.ToEventLocation().Opposite(),
                }
            };
        }

        public ActionContainerViewModel FindGameActionContainer(int gameActionId)
        {
            // Returns null when no action has this id, instead of failing.
            return _actions.TryGetAction(gameActionId)?.Container;
        }

        public void WaitUntilBootstrapCompleted()
        {
            // Blocks the calling thread with no timeout until `_bootstrapEvent` is signalled,
            // which in this code happens in `FinishRebootstrapping`.
            _bootstrapEvent.WaitOne();
        }

        private IEnumerable<PlayerViewModel> GetTeamPlayers(TeamIdDto teamId)
        {
            // Players are returned ordered by `SortableShirtNumber`, so `GetPlayer` finds the
            // first match in that order.
            return GetTeam(teamId).Players.OrderBy(p => p.SortableShirtNumber);
        }

        public override void StartRebootstrapping()
        {
            // Clearing before the base call empties the match state before any events are replayed
            // into it.
            Clear();
            base.StartRebootstrapping();
        }

        public override void FinishRebootstrapping()
        {
            // The base work finishes before the event is set, so released waiters see the replayed
            // state.
            base.FinishRebootstrapping();
            _bootstrapEvent.Set();
            // The substitution containers' players on court and all flags are recomputed once over
            // the complete rebuilt log, not once per replayed event.
            RecalculateLegacySubstitutionContainersPlayersOnCourt();
            RecalculateAllFlagsFromStart();
        }

        private void ResetGameClock(DateTime actualTimeUtc)
        {
            PeriodViewModel period = _gameTime.Period;
            // A period whose status is earlier than `Finished` is reset to its full length, and a
            // finished period is reset to 0. For example, a 600000 ms period still in play gets
            // 600000, while the same period once finished gets 0. This relies on `Finished`
            // ranking after the in-play statuses in `PeriodStatus`.
            ResetGameClock(actualTimeUtc, period.Status < PeriodStatus.Finished ? period.LengthInMilliseconds : 0);
        }

        private void ResetGameClock(DateTime actualTimeUtc, int remainingTimeMilliseconds)
        {
            // A reset always leaves the clock stopped, stamped with the supplied UTC time.
            _gameTime.GameClock = new GameClockViewModel
            {
                IsRunning = false,
                RemainingTimeMilliseconds = remainingTimeMilliseconds,
                TimeStampUtc = actualTimeUtc
            };
            // The clock change is raised only when `Events` is set.
            Events?.RaiseClockChanged(_gameTime);
        }

        private PlayerViewModel GetPlayer(TeamIdDto teamId, long? playerId)
        {
            // Returns null for `TeamIdDto.Unspecified`, for a missing player id, or when no player
            // of that team has the id.
            return teamId == TeamIdDto.Unspecified || !playerId.HasValue
                       ? null
                       : GetTeamPlayers(teamId).FirstOrDefault(p => p.Id == playerId.Value);
        }

        private void UpdateScoresOnScoreboard()
        {
            // Scores are recomputed from the logged actions rather than adjusted step by step. The
            // notification below is raised only when either team's score actually changed.
            _actionsLog.GetScores(out var score1, out var score2);
            if (_team1.Scoreboard.Score == score1 && _team2.Scoreboard.Score == score2)
                return;
            _team1.Scoreboard.Score = score1;
            _team2.Scoreboard.Score = score2;
            RaiseScoreBoardsChanged();
        }

        public bool IsInstantMessagingEnabled()
        {
            // Returns false when no license options are loaded.
            return _licenseOptions?.AllowInstantMessaging ?? false;
        }

        public void SetMatchState(MatchStateDto state)
        {
            // This overload keeps the current `MatchFinish` value when it derives the hub game
            // state.
            MatchState = state;
            Events?.RaiseMatchStateChanged(MatchState.ToHubGameState(MatchFinish));
        }

        public void SetMatchState(MatchStateDto state, FinishStateDto type)
        {
            MatchState = state;
            MatchFinish = type;
            Events?.RaiseMatchStateChanged(MatchState.ToHubGameState(MatchFinish));
        }

        public void DelayMatch(TimeSpan delay, MatchStartDelayReasonDto reason)
        {
            // `Events` is passed on so the messages manager can raise the game-message change
            // itself.
            _gameMessagesManager.SetMatchDelayed(reason, delay, Events);
        }

        public void CancelDelayMatch()
        {
            _gameMessagesManager.SetMatchOnTime(Events);
        }

        public void InterruptMatch(MatchInterruptionReasonDto reason)
        {
            _gameMessagesManager.SetMatchInterruped(reason, Events);
        }

        public void AddGameEnd(DateTime actualTimeUtc)
        {
            // The game end container is stamped with the current period and appended at the end of
            // the log.
            AddContainer(new GameEndContainerViewModel(_gameTime.Period, actualTimeUtc));
        }

        public void AddGameEarlyEnd(InGameTimeViewModel gameTime, string reason)
        {
            AddContainer(new GameEarlyEndContainerViewModel(gameTime, reason));
        }

        public void EditGameEarlyEnd(InGameTimeViewModel gameTime, string reason)
        {
            // Precondition: an early-end container must already exist, from `AddGameEarlyEnd`.
            // Only the period time and the reason are updated, and the container keeps its
            // original period.
            var container = _actionsLog.FindContainer<GameEarlyEndContainerViewModel>();
            container.GameTime.PeriodTimeInMilliseconds = gameTime.PeriodTimeInMilliseconds;
            container.Reason = reason;
            RaiseContainerUpdated(container);
        }

        public void AddGameComplete(DateTime actualTimeUtc)
        {
            AddContainer(new FinalBoxContainerViewModel(_gameTime.Period, actualTimeUtc));
        }

        private TActionContainerViewModel GetGameActionContainer<TActionContainerViewModel>(int gameActionId)
            where TActionContainerViewModel : GameActionContainerViewModel
        {
            // Throws `InvalidCastException` when the action's container is not of the requested
            // type.
            return (TActionContainerViewModel)_actions.GetAction(gameActionId).Container;
        }

        private void AddGameAction(ActionViewModel action)
        {
            // An action that already has a container joins no new one. Only an action that
            // implements `IContainerMasterAction` gets wrapped into a new container appended at
            // the end. Any other action without a container stays without one.
            _actions.AddAction(action);
            if (action.Container != null)
                return;
            if (action is IContainerMasterAction wrappable)
                AddContainer(wrappable.WrapInContainer());
        }

        private void InsertGameAction<TActionViewModel>(TActionViewModel action, GameActionRelativePositionDto position)
            where TActionViewModel : ActionViewModel, IContainerMasterAction
        {
            // Same as `AddGameAction`, except the new container is placed relative to an existing
            // action instead of being appended.
            _actions.AddAction(action);
            if (action.Container == null)
                InsertContainer(position, action.WrapInContainer());
        }

        private void AddContainer(ActionContainerViewModel container)
        {
            // Appended containers record the scoreboards' shooting directions at the moment they
            // are added.
            container.Team1ShootingDirection = _team1.Scoreboard.ShootingDirection;
            container.Team2ShootingDirection = _team2.Scoreboard.ShootingDirection;
            _actionsLog.AddContainer(container);
            OnContainerAdded(container);
        }

        private void InsertContainer(GameActionRelativePositionDto positionDto, ActionContainerViewModel container)
        {
            var actionToInsert = _actions.GetAction(positionDto.GameActionId);
            // The position anchors on the container of the referenced action. The DTO order value
            // is cast directly to `RelativeOrder`, so the two enums must share their numeric
            // values.
            var position = new RelativePosition(actionToInsert.Container.Id, (RelativeOrder)positionDto.Order);

            // An inserted container belongs beside an earlier container, so it copies that
            // container's shooting directions instead of the current ones.
            container.Team1ShootingDirection = actionToInsert.Container.Team1ShootingDirection;
            container.Team2ShootingDirection = actionToInsert.Container.Team2ShootingDirection;

            _actionsLog.InsertContainer(container, position);
            // The rebound rules are re-run for the inserted container's period, because inserting
            // it can change which actions are next to each other. The period arguments are null
            // when the container has no game time.
            AllowNoReboundForLastShot(container.GameTime?.Period?.Number, container.GameTime?.Period?.IsOvertime);
            AllowReboundByNextAction(container.GameTime?.Period?.Number, container.GameTime?.Period?.IsOvertime);
        }

        public void ApplyReadOnlyMatchInformation(MatchInformation matchInformation)
        {
            // The league abbreviation falls back to an empty string when no league is supplied.
            // The id fields stay null when no match is supplied.
            GeneralGameInfo.LeagueAbbreviation = matchInformation.League?.LeagueAbbrev ?? string.Empty;
            GeneralGameInfo.Id = new Id
            {
                LiveStatsId = 0,
                QuadeTraId = matchInformation.Match?.Id.QuadeTraId,
                StatsEngineId = matchInformation.Match?.Id.StatsEngineId,
                StatsEngineExternalId = matchInformation.Match?.Id.StatsEngineExternalId
            };
        }

        /// <summary>
        /// Works out whether a container must move to keep its place among containers at the same
        /// game time. Returns null for an unknown id. Structural containers, such as period
        /// boundaries, the starting five, jump balls and game end, are left out of the candidates.
        /// </summary>
        private ContainerReorderInfoModel GetContainerReorderInfo(int containerId)
        {
            var container = _actionsLog.FindContainer<GameActionContainerViewModel>(c => c.Id == containerId);
            if (container == null)
                return null;

            var containerTypesToExclude = new[]
            {
                ContainerType.FinalBox,
                ContainerType.GameEnd,
                ContainerType.EarlyGameEnd,
                ContainerType.StartingFive,
                ContainerType.PeriodEnd,
                ContainerType.PeriodStart,
                ContainerType.JumpBall
            };

            var allContainersSortedForPeriod = _actionsLog
                .GetContainers(reverse: false)
                .Where(c => AreGameTimesEqualForMoving(container.GameTime, c.GameTime) &&
                            c.Type.NotIn(containerTypesToExclude))
                .OrderBy(c => c.OrderNumber)
                .ToList();

            // This test is also true when the candidate list is empty.
            if (allContainersSortedForPeriod.All(c => c.Id == containerId))
            {
                // single container, no need to move up
                return new ContainerReorderInfoModel(hasToBeReordered: false);
            }

            // The container just before the first candidate is added to the front of the list, and
            // its id serves as the anchor that the moved containers follow.
            var previousContainer = _actionsLog.FindPreviousContainer<ActionContainerViewModel>(allContainersSortedForPeriod.First().Id);
            allContainersSortedForPeriod.Insert(0, previousContainer);

            if (container is not SubstitutionsContainerViewModel substitutionContainer)
            {
                var allIds = allContainersSortedForPeriod.Select(c => c.Id).ToArray();
                return new ContainerReorderInfoModel(hasToBeReordered: true, new[] { container.Id }, allIds, previousContainer.Id);
            }

            // The two team containers of one substitution share a `SubstitutionGroupId`, and this
            // looks up the other team's container of the same group.
            var secondTeamSubContainer = _actionsLog.FindContainer<SubstitutionsContainerViewModel>(c =>
                c.SubstitutionGroupId == substitutionContainer.SubstitutionGroupId && c.Id != substitutionContainer.Id);

            if (secondTeamSubContainer != null && substitutionContainer.Team == TeamIdDto.Team1)
            {
                // use ONLY the Visitor container for positioning (to avoid duplicated positioning for both containers)
                return new ContainerReorderInfoModel(hasToBeReordered: false);
            }

            // Example: previous container P, with team 2 container S2 and team 1 container S1 as
            // the only candidates. The list is [P, S2, S1] and every id is in {P, S2, S1}, so
            // nothing moves. If another container A shares that game time, both S2 and S1 are
            // moved together.
            var idsToCheck = secondTeamSubContainer == null
                ? new[] { previousContainer.Id, container.Id }
                : new[] { previousContainer.Id, container.Id, secondTeamSubContainer.Id };

            if (allContainersSortedForPeriod.All(c => c.Id.In(idsToCheck)))
            {
                // single substitution container is the first one, no need to move up
                // OR
                // two containers escaped together case
                return new ContainerReorderInfoModel(hasToBeReordered: false);
            }

            var containerIds = secondTeamSubContainer == null
                ? new[] { container.Id }
                : new[] { container.Id, secondTeamSubContainer.Id };

            return new ContainerReorderInfoModel(
                hasToBeReordered: true,
                containerIdsForMoving: containerIds,
                containerIds: allContainersSortedForPeriod.Select(c => c.Id).ToArray(),
                previousContainerId: previousContainer.Id);
        }

        public void MoveGameActions(int eventTargetEventId, int[] eventGameEventIds, bool movedByUser)
        {
            // Collects the distinct containers of the given actions in order of first occurrence,
            // so several actions in one container move it only once.
            var containers = new List<GameActionContainerViewModel>();

            foreach (var eventGameEventId in eventGameEventIds)
            {
                var containerToMove = _actions.GetAction(eventGameEventId);

                if (!containers.Contains(containerToMove.Container))
                {
                    containers.Add(containerToMove.Container);
                }
            }

            if (containers.Count == 0)
            {
                _logger.Warn("No containers to move!");
                return;
            }

            var actionToInsert = _actions.GetAction(eventTargetEventId)?.Container;

            if (actionToInsert == null)
            {
                _logger.Warn($"Target action not found for moving game events {eventTargetEventId}");
                return;
            }

            var containerId = actionToInsert.Id;
            // The period comes from the first container only, and all moved containers are treated
            // as belonging to it.
            var actionPeriod = containers[0].GameTime.Period;

            // When the target lies in another period, the containers are anchored after that
            // period's start container instead. The target is kept if no start container is found.
            if (!actionToInsert.GameTime.IsPeriodNumber(actionPeriod.Number, actionPeriod.IsOvertime))
            {
                containerId = _actionsLog.FindContainer<PeriodStartContainerViewModel>(c =>
                                        c.GameTime.IsPeriodNumber(actionPeriod.Number, actionPeriod.IsOvertime))?.Id ??
                              containerId;
            }

            foreach (var containerToMove in containers)
            {
                // Each container goes after the one placed just before it, so the moved group
                // keeps its collected order as one contiguous run after the anchor.
                var position = new RelativePosition(containerId, RelativeOrder.After);
                _actionsLog.MoveContainer(containerToMove, position);
                RaiseContainerUpdated(containerToMove);
                containerId = containerToMove.Id;
            }
        }

        /// <summary>
        /// Maps containers to their primary action ids: every shot for free throws, every action
        /// for substitutions, and the master action otherwise. Unknown container ids are skipped.
        /// </summary>
        public int[] GetPrimaryGameActionIdsByContainers(int[] containerIds)
        {
            var result = new List<int>();

            foreach (var containerId in containerIds)
            {
                var actionContainer = _actionsLog.GetContainer<GameActionContainerViewModel>(c => c.Id == containerId);

                if (actionContainer == null)
                {
                    continue;
                }

                switch (actionContainer)
                {
                    case FreeThrowContainerViewModel freeThrowsContainer:
                        result.AddRange(freeThrowsContainer.GetShotIds());
                        break;
                    case SubstitutionsContainerViewModel:
                        result.AddRange(actionContainer.GetActions().Select(c => c.Id));
                        break;
                    default:
                        result.Add(actionContainer.MasterActionId);
                        break;
                }
            }

            return result.ToArray();
        }

        public int GetLastPrimaryAction(int containerId)
        {
            ActionContainerViewModel actionContainer =
                _actionsLog.GetContainer<ActionContainerViewModel>(c => c.Id == containerId);

            // Returns 0 for an unknown container id.
            if (actionContainer == null)
                return 0;

            // Steps backwards through non-game containers, such as period markers, until it
            // reaches a container that holds game actions.
            while (actionContainer is not GameActionContainerViewModel)
            {
                actionContainer = _actionsLog.FindPreviousContainer<ActionContainerViewModel>(actionContainer.Id);
            }

            switch (actionContainer)
            {
                case SubstitutionsContainerViewModel substitutionsContainer:
                    // Returns the last substitution action, or 0 when the container is empty.
                    return substitutionsContainer.GetActions().LastOrDefault()?.Id ?? 0;

                default:
                    return actionContainer.MasterActionId;
            }
        }


        public ActionContainerViewModel GetLatestGameActionContainer()
        {
            // Returns whatever container is last in the log, of any type.
            return _actionsLog.FindLastContainer();
        }

        public GameTimeViewModel GetGameTime() => _gameTime;
    }
}
