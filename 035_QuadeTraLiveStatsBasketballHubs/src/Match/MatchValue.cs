/*
 * Holds the live state of one basketball match (two teams with scoreboards, game time, rules,
 * license options, game actions and their grouped log) that the aggregation pipeline updates, and
 * reports changes to subscribers through Events. The constructor subscribes to the action log's
 * container events, and each handler raises the matching notification and then recalculates flags
 * from the affected container. Reset restores teams, game time and match state to defaults using
 * the default ruleset. Clear also empties the collections and the shared validation lists before
 * calling Reset. Fixture-specific rules arrive later through UpdateGameRules and
 * RefreshMatchConfiguration, which read the ruleset for FixtureId.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.FastBreak;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    /// <summary>
    ///     Passed to Stats Aggregation Pipeline to be updated by the various streams.
    /// </summary>
    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        /// <summary>
        /// Individual game actions, looked up by game action id in GetPlayerPlacements and
        /// GetFreeThrowSuggestions.
        /// </summary>
        private readonly ActionCollection _actions;
        /// <summary>
        /// Ordered log of action containers; its update, remove and insert events are routed to the
        /// Raise* handlers in the constructor.
        /// </summary>
        private readonly GameActionsLog _actionsLog;
        private readonly GameMessagesManager _gameMessagesManager;
        /// <summary>
        /// Created signaled; Clear resets it to non-signaled.
        /// </summary>
        private readonly ManualResetEvent _bootstrapEvent;

        private Team _team1;
        private Team _team2;
        private GameTimeViewModel _gameTime;

        /// <summary>
        /// Null after Clear until UpdateGameRules supplies the rules again.
        /// </summary>
        private GameRulesInfoDto _gameRules;
        private LicenseOptionsDto _licenseOptions;

        // 5000 ms's has been selected because according to FIBA rules there is a 3 second clock to put the new player to the field.
        private const int AllowNoReboundPeriodTimeLimitInMilliseconds = 5000;

        /// <summary>
        /// Replaced by a fresh instance in Clear; its Gender feeds the free throw calculator, and
        /// the whole object is passed when ruleset lists are mapped to hub validation lists.
        /// </summary>
        internal GeneralGameInfoDtoV2 GeneralGameInfo;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        private AndOneSituationModel _andOneSituationModel;
        private string[] _comments;
        private readonly IFreeThrowSuggestionCalculator _freeThrowSuggestionCalculator;
        private readonly IActionsFlagger _actionsFlagger;
        private readonly IFoulTracker _foulTracker;
        private readonly IHeadCoachChallengeCountingService _headCoachChallengeCountingService;
        private ShootingDirectionsMap _shootingDirectionsMap;
        private DateTime _matchScheduledDate;
        /// <summary>
        /// Set back to Unspecified by every Reset.
        /// </summary>
        private TeamIdDto _lastBallPossession;
        private ScoreStatusDto _scoreStatus;
        /// <summary>
        /// Recreated from the default ruleset on each Reset; UpdateGameRules later gives it the
        /// fixture's ruleset.
        /// </summary>
        private TimeoutsCalculator _timeoutsCalculator;
        /// <summary>
        /// Consulted by GetFreeThrowSuggestions when no made shot by the shooting team precedes the
        /// foul.
        /// </summary>
        private readonly FastBreakTracker _fastBreakTracker;

        /// <summary>
        /// Set back to zero by Clear.
        /// </summary>
        private int SpectatorsCount { get; set; }

        internal MatchStateDto MatchState { get; private set; }

        internal FinishStateDto MatchFinish { get; private set; }

        public IMatchValueEvents Events { get; set; }

        /// <summary>
        /// Reset runs last so teams, game time and state exist before the instance is used; the
        /// bootstrap event starts signaled here, unlike after Clear.
        /// </summary>
        public MatchValue(IGameRulesetProvider gameRulesetProvider, IFreeThrowSuggestionCalculator freeThrowSuggestionCalculator, IActionsFlagger actionsFlagger, IFoulTracker foulTracker, IHeadCoachChallengeCountingService headCoachChallengeCountingService)
        {
            _gameRulesetProvider = gameRulesetProvider;
            _freeThrowSuggestionCalculator = freeThrowSuggestionCalculator;
            _actionsFlagger = actionsFlagger;

            _bootstrapEvent = new ManualResetEvent(true);
            _actions = new ActionCollection();
            _actionsLog = new GameActionsLog();
            _gameMessagesManager = new GameMessagesManager();
            _foulTracker = foulTracker;
            _headCoachChallengeCountingService = headCoachChallengeCountingService;
            _fastBreakTracker = new FastBreakTracker();
            // These lambdas keep the log's events pointing at this instance for its whole
            // lifetime; they are never unsubscribed.
            _actionsLog.ContainerUpdated += (_, args) => RaiseContainerUpdated(args.Container);
            _actionsLog.ContainerRemoved += (_, args) => RaiseContainerRemoved(args.Container, args.Next);
            _actionsLog.ContainerInserted += (_, args) => RaiseContainerInserted(args.Container, args.Position);

            Reset();
        }

        /// <summary>
        /// Flags are recalculated from the container that followed the removed one, or from the
        /// last remaining container when there is no next one; if the log is now empty, every flag
        /// is recalculated from the start.
        /// </summary>
        private void RaiseContainerRemoved(ActionContainerViewModel container, ActionContainerViewModel next)
        {
            Events?.RaiseActionRemoved(container);

            var lastContainer = next ?? _actionsLog.FindLastContainer();
            if (lastContainer is not null)
            {
                RecalculateFlags(lastContainer.Id);
            }
            else
            {
                RecalculateAllFlagsFromStart();
            }
        }

        private void RaiseContainerInserted(ActionContainerViewModel container, RelativePosition position)
        {
            Events?.RaiseActionInserted(container, position);
            RecalculateFlags(container.Id);
        }

        private void RaiseContainerUpdated(ActionContainerViewModel container)
        {
            Events?.RaiseActionUpdated(container);
            RecalculateFlags(container.Id);
        }

        private void OnContainerAdded(ActionContainerViewModel container)
        {
            Events?.RaiseActionAdded(container);
            RecalculateFlags(container.Id);
        }

        /// <summary>
        /// Lists the disqualifying, unsportsmanlike, flagrant and disruptive foul subtypes,
        /// including their shooting and coach variants.
        /// </summary>
        private readonly FoulSubtype[] _foulSubtypesThatAwardsPossessionToShootingTeam = new FoulSubtype[]
        {
            FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting, FoulSubtype.CoachDisqualifying,
            FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting, FoulSubtype.Flagrant,
            FoulSubtype.FlagrantShooting, FoulSubtype.Disruptive, FoulSubtype.DisruptiveShooting,
        };

        /// <summary>
        /// Uses the default ruleset because no fixture rules are known at this point; it does not
        /// touch the action collections, which Clear empties separately.
        /// </summary>
        private void Reset()
        {
            var ruleset = _gameRulesetProvider.GetDefaultGameRuleset();
            _timeoutsCalculator = new TimeoutsCalculator(ruleset);
            // Both team fields are replaced, so all players and scoreboard values are discarded.
            Team.CreateTeams(out _team1, out _team2);
            _gameTime = new GameTimeViewModel();
            MatchState = MatchStateDto.NotStarted;
            MatchFinish = FinishStateDto.Regular;
            _scoreStatus = ScoreStatusDto.Reliable;
            _lastBallPossession = TeamIdDto.Unspecified;
            _comments = Array.Empty<string>();
        }

        /// <summary>
        /// The validation lists below are assigned on the container types, not on this instance, so
        /// clearing one match value empties them for every user of those types until
        /// SetContainerValidationRules runs again.
        /// </summary>
        public void Clear()
        {
            _bootstrapEvent.Reset();
            _actions.Clear();
            _actionsLog.Clear();
            _gameRules = null;
            // Passing null clears the on-time setting held by the messages manager.
            _gameMessagesManager.SetMatchOnTime(null);
            _licenseOptions = null;
            _andOneSituationModel = null;
            GeneralGameInfo = new GeneralGameInfoDtoV2();
            _matchScheduledDate = DateTime.MinValue;
            SpectatorsCount = 0;
            _shootingDirectionsMap = new ShootingDirectionsMap();
            FoulContainerViewModel.PersonalFouls = Array.Empty<FoulSubtype[]>();
            FoulContainerViewModel.TeamTechnicalFouls = Array.Empty<FoulSubtype[]>();
            FoulContainerViewModel.FoulsWithNoFoulOn = Array.Empty<FoulSubtype>();
            FoulContainerViewModel.RequiredFoulOnTypes = Array.Empty<FoulSubtype>();
            TurnoverContainerViewModel.PersonalTurnovers = Array.Empty<TurnoverSubtype>();
            TurnoverContainerViewModel.TeamTurnovers = Array.Empty<TurnoverSubtype>();
            Reset();
        }

        /// <summary>
        /// Unspecified maps to null, so callers must handle a missing team; any value other than
        /// the three listed throws.
        /// </summary>
        internal Team GetTeam(TeamIdDto teamId)
        {
            return teamId switch
            {
                TeamIdDto.Unspecified => null,
                TeamIdDto.Team1 => _team1,
                TeamIdDto.Team2 => _team2,
                _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null),
            };
        }

        /// <summary>
        /// Scoreboard changes are not reported while the match is NotStarted.
        /// </summary>
        private void RaiseScoreBoardsChanged()
        {
            if (MatchState == MatchStateDto.NotStarted)
            {
                return;
            }

            Events?.RaiseScoreBoardsChanged(_team1.Scoreboard, _team2.Scoreboard);
        }

        /// <summary>
        /// Builds copies of every player, split into court and bench. After a substitution the
        /// players on court are taken after the change, otherwise as at the given action. MakeCopy
        /// receives true for players on court and false for those on the bench.
        /// </summary>
        internal PlayerPlacementViewModel GetPlayerPlacements(int gameActionId, PlayersOnCourtReadModelAggregator playerOnCourtAggregator)
        {
            var action = _actions.GetAction(gameActionId);
            var playerOnCourtIds = action is SubstitutionViewModel
                ? playerOnCourtAggregator.GetPlayersOnCourtAfterSubstitution(FixtureId, gameActionId)
                : playerOnCourtAggregator.GetPlayersOnCourt(FixtureId, gameActionId);

            var teamsPlayerPlacement = new PlayerPlacementViewModel
            {
                Team1PlayersOnCourt = _team1.Players.Where(p => playerOnCourtIds[TeamIdDto.Team1].Contains(p.Id)).Select(p => p.MakeCopy(true)).ToArray(),
                Team1PlayersOnBench = _team1.Players.Where(p => !playerOnCourtIds[TeamIdDto.Team1].Contains(p.Id)).Select(p => p.MakeCopy(false)).ToArray(),
                Team2PlayersOnCourt = _team2.Players.Where(p => playerOnCourtIds[TeamIdDto.Team2].Contains(p.Id)).Select(p => p.MakeCopy(true)).ToArray(),
                Team2PlayersOnBench = _team2.Players.Where(p => !playerOnCourtIds[TeamIdDto.Team2].Contains(p.Id)).Select(p => p.MakeCopy(false)).ToArray(),
            };

            var lastContainer = _actionsLog.FindLastContainer();
            // Early exit: when the log is empty, or the last container belongs to this action and
            // is not a game action container holding only fouls, the copies keep their current
            // foul counts. An empty game action container also falls through, because Any returns
            // false on no actions.
            if (lastContainer == null || lastContainer.MasterActionId == gameActionId)
            {
                if (lastContainer is not GameActionContainerViewModel foulContainer || foulContainer.GetActions().Any(a => a is not FoulViewModel))
                {
                    return teamsPlayerPlacement;
                }
            }

            // In forward order, only foul containers before the first game action container for
            // this action are kept; if no container matches, all foul containers are included.
            var foulContainers = _actionsLog.GetContainers(reverse: false)
                                            .OfType<GameActionContainerViewModel>()
                                            .TakeWhile(c => c.MasterActionId != gameActionId)
                                            .OfType<FoulContainerViewModel>()
                                            .ToList();

            // The action's own foul container is appended here because TakeWhile stopped just
            // before it, so this foul is counted too.
            var foul = _actionsLog.GetContainer<FoulContainerViewModel>(cvm => cvm.MasterActionId == gameActionId);
            if (foul != null)
            {
                foulContainers.Add(foul);
            }

            // Foul counts are rebuilt from scratch over the chosen containers.
            var playerFoulCounts = _foulTracker.CalculateFouls(FixtureId, foulContainers.Select(f => MatchReadModelAggregator.ConstructFoul(FixtureId, f.Foul, f.GameTime)).ToArray());

            // Counts rebuilt from the chosen fouls overwrite the counts on the copies for both
            // teams, on court and on bench.
            UpdatePlayerFoulsCounts(teamsPlayerPlacement.Team1PlayersOnCourt, playerFoulCounts.Team1PlayersFoulsCounts);
            UpdatePlayerFoulsCounts(teamsPlayerPlacement.Team1PlayersOnBench, playerFoulCounts.Team1PlayersFoulsCounts);
            UpdatePlayerFoulsCounts(teamsPlayerPlacement.Team2PlayersOnCourt, playerFoulCounts.Team2PlayersFoulsCounts);
            UpdatePlayerFoulsCounts(teamsPlayerPlacement.Team2PlayersOnBench, playerFoulCounts.Team2PlayersFoulsCounts);

            UpdatePlayerFouledOutStatus(teamsPlayerPlacement.Team1PlayersOnCourt, playerFoulCounts.Team1PlayersEjected, false);
            UpdatePlayerFouledOutStatus(teamsPlayerPlacement.Team1PlayersOnBench, playerFoulCounts.Team1PlayersEjected, false);
            UpdatePlayerFouledOutStatus(teamsPlayerPlacement.Team2PlayersOnCourt, playerFoulCounts.Team2PlayersEjected, false);
            UpdatePlayerFouledOutStatus(teamsPlayerPlacement.Team2PlayersOnBench, playerFoulCounts.Team2PlayersEjected, false);

            return teamsPlayerPlacement;
        }

        /// <summary>
        /// The foul's team is the fouling side, so the opponent is the shooting team. The nearest
        /// earlier shot container supplies the field goal, which may be null.
        /// </summary>
        public FreeThrowSuggestionModel GetFreeThrowSuggestions(int foulId)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            var lastContainer = _actionsLog.FindPreviousContainer<ShotContainerViewModel>(foul.Container.Id);
            var fieldGoal = lastContainer?.Shot;

            var shootingTeamId = foul.TeamId.Opponent();
            // Fast break is taken from the previous shot when the shooting team made it. Otherwise
            // the tracker is asked at the foul's period time, or the answer is false when the foul
            // has no period time. For example, a miss by the shooting team with the foul at 125000
            // ms asks the tracker about 2:05.
            var isFastBreak = fieldGoal is { TeamId: var shotTeamId, Succeeded: true } && shotTeamId == shootingTeamId ? fieldGoal.IsFastBreak :
                foul.InGameTime.PeriodTimeInMilliseconds.HasValue ? _fastBreakTracker.IsFastBreak(TimeSpan.FromMilliseconds(foul.InGameTime.PeriodTimeInMilliseconds.Value), shootingTeamId)
                : false;

            // Bonus needs team fouls strictly above the threshold: with a threshold of 4, a count
            // of 5 is a bonus and a count of 4 is not.
            var isBonusSituation = GetTeam(foul.TeamId).Scoreboard.TeamFoulsCount > GetTeam(foul.TeamId).Scoreboard.TeamFoulsCountBeforeBonus;
            var freeThrowCount = _freeThrowSuggestionCalculator.GetFreeThrowCount(foul, fieldGoal, isBonusSituation);
            return new FreeThrowSuggestionModel(freeThrowCount, isFastBreak);
        }

        public int GetFlagCount()
        {
            // Counts flags across all containers, not only the incomplete ones.
            return FlagsCounter.GetTotalFlagCount(GetContainers());
        }

        public int GetIncompleteActionsCount()
        {
            return GetContainers().Count(c => !c.IsComplete);
        }

        /// <summary>
        /// The updater changes the team's scoreboard in place. Unspecified is ignored silently, and
        /// no notification is raised in that case.
        /// </summary>
        public void UpdateTeamInfo(TeamIdDto teamId, Action<TeamScoreboardViewModel> updater)
        {
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }

            updater.Invoke(GetTeam(teamId).Scoreboard);

            RaiseScoreBoardsChanged();
        }

        /// <summary>
        /// The stored rules are applied to both teams' bonus thresholds and to the free throw
        /// calculator, while the timeouts calculator gets the fixture ruleset. Gender is read from
        /// GeneralGameInfo as it stands at this call. The container validation lists are not
        /// updated here; RefreshMatchConfiguration does that.
        /// </summary>
        public void UpdateGameRules(GameRulesInfoDto rules)
        {
            _gameRules = rules;

            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
            _timeoutsCalculator.SetRules(gameRuleset);

            _team1.Scoreboard.TeamFoulsCountBeforeBonus = _gameRules.NumberOfTeamFoulsBeforeBonus;
            _team2.Scoreboard.TeamFoulsCountBeforeBonus = _gameRules.NumberOfTeamFoulsBeforeBonus;

            _freeThrowSuggestionCalculator.Initialize(_team1, _team2, GeneralGameInfo.Gender,
                _gameRules.NumberOfTeamFoulsBeforeBonus, _gameRules.NumberOfTeamFoulsBeforeOneAndOne);

            RaiseScoreBoardsChanged();
            RaiseMatchConfigurationUpdated(GetMatchConfiguration(gameRuleset));
        }

        /// <summary>
        ///     Refreshes the in-memory game ruleset for this match by re-reading it from a data store.
        ///     May throw a <see cref="RulesetExpiredException"/> if the match's license has expired and a new match has been
        ///     loaded from license server for the same game. In this case, this instance of the match value must be disposed.
        /// </summary>
        public void RefreshMatchConfiguration()
        {
            // Reads the ruleset again for FixtureId instead of reusing an earlier copy.
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
            SetContainerValidationRules(gameRuleset);
            RaiseMatchConfigurationUpdated(GetMatchConfiguration(gameRuleset));
        }

        /// <summary>
        /// Maps the ruleset's foul and turnover sections, filtered through GeneralGameInfo, into
        /// the shared lists that Clear empties.
        /// </summary>
        private void SetContainerValidationRules(IGameRuleset gameRuleset)
        {
            FoulContainerViewModel.PersonalFouls = gameRuleset.Foul.ToHubPersonalFouls(GeneralGameInfo);
            FoulContainerViewModel.TeamTechnicalFouls = gameRuleset.Foul.ToHubTeamTechnicalFouls(GeneralGameInfo);
            FoulContainerViewModel.FoulsWithNoFoulOn = gameRuleset.Foul.ToHubFoulsWithNoFoulOn(GeneralGameInfo);
            FoulContainerViewModel.RequiredFoulOnTypes = gameRuleset.Foul.ToHubRequiredFoulOnTypes(GeneralGameInfo);
            TurnoverContainerViewModel.PersonalTurnovers = gameRuleset.Turnover.ToHubPersonalTurnovers(GeneralGameInfo);
            TurnoverContainerViewModel.TeamTurnovers = gameRuleset.Turnover.ToHubTeamTurnovers(GeneralGameInfo);
        }
    }
}
