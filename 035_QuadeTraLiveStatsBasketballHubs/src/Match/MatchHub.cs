/*
 * Serves as a SignalR hub through which clients read and change a basketball fixture's live match
 * record. Read methods return view models from the match, jump-ball and ruleset sources; `Get` and
 * `GetForEdits` first open the game through the lifecycle manager. Write methods turn the client's
 * DTO arguments into domain commands through conversion extensions and then pass them to
 * `ExecuteCommand`, which awaits `_gameLifecycleManager.SendCommand`. Each command gets a fresh
 * Guid. Optional period times are paired with the request timestamp in a `ClockTime`.
 * `UpdateTeamSide` is the one write that sends no command: it edits stored local game data and
 * notifies clients directly.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Participation;
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Violations;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Aggregators;
using QuadeTra.LiveStats.Basketball.Hubs.Match.CourtConfiguration;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ActionViewModels = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using AwardedFreeThrows = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows;
using ExistingGames = QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using HeadCoachChallengeOutcome = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeOutcome;
using HeadCoachChallengeSubType = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType;

#pragma warning disable CS1591

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    /// <summary>
    /// A strongly typed SignalR hub: clients call its public methods by name, and each of them
    /// takes `RequestMetadata` first. Most methods build one command, send it and return. A few
    /// read the aggregator or the ruleset first, because values such as flag counts, action ids or
    /// the turnover subtype go into the command.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class MatchHub : Hub<IMatchHubClient>
    {
        /// <summary>
        /// Static, so it is built once for the hub type and shared by every hub instance. Only
        /// `Get` and `GetForEdits` use it, to name their timing metrics.
        /// </summary>
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(MatchHub));

        private readonly ILogger<MatchHub> _logger;
        /// <summary>
        /// Serves two roles. It opens games (`OpenGameAsync`, `OpenGameForEditsAsync`,
        /// `GameOpenedForEdits`), and it receives every command through `ExecuteCommand`.
        /// </summary>
        private readonly IGameLifecycleManager _gameLifecycleManager;
        /// <summary>
        /// The read side. It supplies view models and also values that are copied into commands,
        /// such as flag counts, primary action ids and the last primary action of a container.
        /// </summary>
        private readonly IMatchAggregator _matchAggregator;
        /// <summary>
        /// Used only to list the jump-ball situation reasons that apply to a fixture.
        /// </summary>
        private readonly IJumpBallAggregator _jumpBallAggregator;
        /// <summary>
        /// The default ruleset is the court-type fallback. The per-fixture ruleset decides the
        /// jump-ball turnover subtype and whether the pre-game, post-game and protest signature
        /// methods may run.
        /// </summary>
        private readonly IGameRulesetProvider _gameRulesetProvider;
        /// <summary>
        /// Holds per-fixture local data (team sides). It also tells whether a game is remote, which
        /// picks the instrumentation counter names in `CompleteMatch` and `RecordJumpBall`.
        /// </summary>
        private readonly ExistingGames.IExistingGameProvider _existingGameProvider;
        /// <summary>
        /// Supplies the signature lists that the three signature methods map into commands.
        /// </summary>
        private readonly IGameSignatureService _gameSignatureService;
        /// <summary>
        /// Used only by `UpdateTeamSide`, the one write that notifies clients without going through
        /// a command.
        /// </summary>
        private readonly IMatchClientNotifier _matchClientNotifier;

        /// <summary>
        /// Dependencies are injected and stored in readonly fields. ASP.NET Core SignalR creates a
        /// hub instance for each invocation, so no state kept here lasts from one call to the next.
        /// </summary>
        public MatchHub(
            ILogger<MatchHub> logger,
            IGameLifecycleManager gameLifecycleManager,
            IMatchAggregator matchAggregator,
            IJumpBallAggregator jumpBallAggregator,
            IGameRulesetProvider gameRulesetProvider,
            ExistingGames.IExistingGameProvider existingGameProvider,
            IGameSignatureService gameSignatureService,
            IMatchClientNotifier matchClientNotifier)
        {
            _logger = logger;
            _matchAggregator = matchAggregator;
            _jumpBallAggregator = jumpBallAggregator;
            _gameRulesetProvider = gameRulesetProvider;
            _existingGameProvider = existingGameProvider;
            _gameLifecycleManager = gameLifecycleManager;
            _gameSignatureService = gameSignatureService;
            _matchClientNotifier = matchClientNotifier;
        }

        /// <summary>
        /// Opening is awaited before the read, so the view model is built for a game the lifecycle
        /// manager has already opened. The edit flag comes from `GameOpenedForEdits`, so this
        /// read-only path can still report that the game is in edit mode.
        /// </summary>
        public async System.Threading.Tasks.Task<MatchViewModel> Get(RequestMetadata requestMetadata, string fixtureId)
        {
            // The timing scope covers both the open and the read. The metric name is derived from
            // the hub type through `ReflectedName`.
            using (Instrument.BeginTiming($"{_metricNameGenerator.ReflectedName("Getting match view model")}"))
            {
                // Uses `CancellationToken.None`, so opening is not tied to any cancellation of the
                // hub call. The fixture id goes to the lifecycle manager untrimmed.
                await _gameLifecycleManager.OpenGameAsync(fixtureId, requestMetadata.CorrelationId, System.Threading.CancellationToken.None);

                // Only the aggregator lookup gets the trimmed id. `GameOpenedForEdits` receives
                // the id exactly as the client sent it.
                return _matchAggregator.Get(fixtureId.Trim(), _gameLifecycleManager.GameOpenedForEdits(fixtureId));
            }
        }

        /// <summary>
        /// Same flow as `Get`, but the game is opened for edits and the view model is requested
        /// with the edit flag fixed at `true`, without asking the lifecycle manager.
        /// </summary>
        public async System.Threading.Tasks.Task<MatchViewModel> GetForEdits(RequestMetadata requestMetadata, string fixtureId)
        {
            using (Instrument.BeginTiming($"{_metricNameGenerator.ReflectedName("Getting match view model for edits")}"))
            {
                await _gameLifecycleManager.OpenGameForEditsAsync(fixtureId, requestMetadata.CorrelationId, System.Threading.CancellationToken.None);

                return _matchAggregator.Get(fixtureId.Trim(), true);
            }
        }

        /// <summary>
        /// Does not open the game; it reads whatever the aggregator already holds for the fixture.
        /// </summary>
        public CourtConfigurationViewModel GetCourtConfiguration(RequestMetadata requestMetadata, string fixtureId)
        {
            var courtType = _matchAggregator.GetCourtType(fixtureId);
            // A null aggregate falls back to the default ruleset. For example, a fixture with no
            // recorded court type gets the default ruleset's `DefaultCourtType`, converted by
            // `ToEventCourtType`. A recorded value is used as it is.
            var courtTypeValue = courtType ?? _gameRulesetProvider.GetDefaultGameRuleset().Game.Configuration.DefaultCourtType.ToEventCourtType();

            // Logs both the raw aggregate (possibly null) and the value actually returned, so a
            // fallback to the default can be seen in the logs.
            _logger.LogInformation("[{fixtureId}] Getting court configuration for fixture. Retrieved aggregated value [{courtType}]. Used court value [{courtTypeValue}].",
                fixtureId, courtType, courtTypeValue);

            return new CourtConfigurationViewModel(courtTypeValue);
        }

        /// <summary>
        /// Passes the query straight through. The action id lets the aggregator return the
        /// placement that applies at that game action.
        /// </summary>
        public PlayerPlacementViewModel GetPlayersPlacement(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            return _matchAggregator.GetPlayerPlacements(fixtureId, gameActionId);
        }

        /// <summary>
        /// Team and direction DTOs are converted to their command enums before the command is
        /// built.
        /// </summary>
        public async System.Threading.Tasks.Task SetShootingDirection(RequestMetadata requestMetadata, string fixtureId, TeamIdDto team, LocationDto direction)
        {
            var cmd = new UpdateTeamShootingDirectionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team.ToCommandTeamId(), direction.ToCommandLocation());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// `actionNo` names an existing game action. Only its court position changes, converted to
        /// command court-location info.
        /// </summary>
        public async System.Threading.Tasks.Task SetActionPosition(RequestMetadata requestMetadata, string fixtureId, int actionNo, ActionPositionViewModel position)
        {
            var cmd = new SetGameActionPositionCommand(
                Guid.NewGuid(),
                requestMetadata.CorrelationId,
                fixtureId,
                actionNo,
                position.ToCommandCourtLocationInfo());

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The action is identified by its id. Whether it can be removed is decided by whatever
        /// handles the command, not here.
        /// </summary>
        public async System.Threading.Tasks.Task RemoveGameAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            var cmd = new RemoveGameActionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Built with an object initializer instead of a constructor, but it carries the same four
        /// values as the other commands: new Id, correlation id, fixture and action id.
        /// </summary>
        public async System.Threading.Tasks.Task PutActionOnHold(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            var cmd = new PutActionOnHoldCommand { Id = Guid.NewGuid(), FixtureId = fixtureId, GameActionId = gameActionId, CorrelationId = requestMetadata.CorrelationId };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Counterpart to `PutActionOnHold`, built the same way for the same action id.
        /// </summary>
        public async System.Threading.Tasks.Task ResumeActionOnHold(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            var cmd = new ResumeActionOnHoldCommand { Id = Guid.NewGuid(), FixtureId = fixtureId, GameActionId = gameActionId, CorrelationId = requestMetadata.CorrelationId };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Pattern shared by many record methods: an optional period time plus the request
        /// timestamp become one `ClockTime`.
        /// </summary>
        public async System.Threading.Tasks.Task ChangeBallPossession(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, TeamIdDto team)
        {
            // The `?.` operator keeps a missing period time as null. For example, 125000 becomes
            // `125000.Milliseconds()`, while null stays null and `ClockTime` receives no period
            // value, only the timestamp.
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new ChangeBallPossessionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team.ToCommandTeamId(), time);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same clock handling as `ChangeBallPossession`. The team given is the one the arrow is
        /// set to.
        /// </summary>
        public async System.Threading.Tasks.Task ChangePossessionArrow(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, TeamIdDto team)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new ChangePossessionArrowCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team.ToCommandTeamId(), time);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The comments array is attached through the initializer exactly as received. Null and
        /// empty arrays are not checked here.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateComments(RequestMetadata requestMetadata, string fixtureId, string[] comments)
        {
            var cmd = new UpdateCommentsCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId) { Comments = comments };
             await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Synchronous and command-free. It writes straight into local game data, then notifies
        /// connected clients.
        /// </summary>
        public void UpdateTeamSide(RequestMetadata requestMetadata, string fixtureId, LocationDto team1Side, LocationDto team2Side)
        {
            try
            {
                // The callback sets both sides in one update, so the stored data never holds a new
                // side for one team and an old side for the other.
                _existingGameProvider.SetLocalData(fixtureId, gameData =>
                {
                    gameData.TeamOneSide = team1Side.ToLocalStorageLocation();
                    gameData.TeamTwoSide = team2Side.ToLocalStorageLocation();
                });

                // Notification happens only after the write succeeds. It echoes the DTO values
                // received, not the converted local-storage values.
                _matchClientNotifier.NotifyTeamSideUpdated(fixtureId, requestMetadata.CorrelationId, new TeamSideViewModel { Team1Side = team1Side, Team2Side = team2Side });
            }
            catch (Exception)
            {
                // Whichever step throws, the caller gets the same resource failure message. If the
                // notification throws, the local data write has already taken place.
                throw HubHelper.Failure(Resources.Error_could_not_update_team_side);
            }
        }

        /// <summary>
        /// Needs only the fixture id. Whether the match is in a state to start pre-game is decided
        /// downstream.
        /// </summary>
        public async System.Threading.Tasks.Task StartPreGame(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new StartPregameCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The delay is an integer in milliseconds turned into a duration. For example, 90000
        /// becomes `90000.Milliseconds()`. The reason DTO is converted to the command enum.
        /// </summary>
        public async System.Threading.Tasks.Task DelayMatch(RequestMetadata requestMetadata, string fixtureId, int delayInMilliseconds, MatchStartDelayReasonDto reason)
        {
            var cmd = new DelayMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, delayInMilliseconds.Milliseconds(), reason.ToCommandMatchStartDelayReason());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Carries only the fixture id; it cancels the delay set by `DelayMatch`.
        /// </summary>
        public async System.Threading.Tasks.Task CancelDelayMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new CancelMatchDelayCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The period time is optional, but the interruption length is not sent as a number. It is
        /// chosen from the boolean.
        /// </summary>
        public async System.Threading.Tasks.Task InterruptMatch(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, bool longerThan5Minutes, MatchInterruptionReasonDto reason)
        {
            // Worked case: `longerThan5Minutes = true` sends `6.Minutes()`, and `false` sends
            // `4.Minutes()`. A missing period time stays null.
            var cmd = new InterruptMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, periodTimeInMilliseconds?.Milliseconds(), longerThan5Minutes ? 6.Minutes() : 4.Minutes(), reason.ToCommandMatchInterruptionReason());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Carries only the fixture id.
        /// </summary>
        public async System.Threading.Tasks.Task CancelMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new CancelMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The request timestamp, not server time, is sent as the match start time.
        /// </summary>
        public async System.Threading.Tasks.Task StartMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new StartMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc));
        }

        /// <summary>
        /// Carries only the fixture id. Unlike `CompleteMatch`, it reads no counts and updates no
        /// counters.
        /// </summary>
        public async System.Threading.Tasks.Task FinishMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new FinishMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The flag count is read from the aggregator before the command is built, so it reflects
        /// the state at the moment of the call and includes incomplete actions.
        /// </summary>
        public async System.Threading.Tasks.Task FinishMatchEarly(RequestMetadata requestMetadata, string fixtureId, string reason, int periodTimeInMilliseconds, int spectatorsCount)
        {
            var flagsCount = _matchAggregator.GetFlagCount(fixtureId, includeIncompleteActions: true);

            // The period time is a non-nullable int here, so the `ClockTime` always carries a
            // period value. Reason, flag count and spectators are set through the initializer.
            var cmd = new FinishMatchEarlyCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                ClockTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc),
                Reason = reason,
                FlaggedActionsCount = flagsCount,
                SpectatorsCount = spectatorsCount
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Like `FinishMatchEarly`, but it sends only the clock time and the reason; no flag count
        /// or spectator count is read or sent.
        /// </summary>
        public async System.Threading.Tasks.Task EditEarlyFinishedMatch(RequestMetadata requestMetadata, string fixtureId, string reason, int periodTimeInMilliseconds)
        {
            var cmd = new EditEarlyFinishedMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                ClockTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc),
                Reason = reason,
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Finalizes the match and then emits analytics. The counters come after the awaited
        /// command, so they run only if sending succeeds.
        /// </summary>
        public async System.Threading.Tasks.Task CompleteMatch(RequestMetadata requestMetadata, string fixtureId, int spectatorsCount)
        {
            _logger.LogInformation("[{fixtureId}] Finalizing fixture.", fixtureId);

            // This count, with incomplete actions included, is the one recorded in the command.
            var flagsCount = _matchAggregator.GetFlagCount(fixtureId, includeIncompleteActions: true);

            // If this await throws, none of the logging or counters below runs.
            await ExecuteCommand(new CompleteMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, spectatorsCount, flagsCount));

            // The aggregator is asked after completion. When instant messaging was enabled, the
            // finalization is logged and a dedicated counter is incremented.
            if (_matchAggregator.IsInstantMessagingEnabled(fixtureId))
            {
                _logger.LogInformation("[{fixtureId}] Match had enabled instant messaging and was finalized.", fixtureId);
                Instrument.IncrementCounter("GamesCompletedWithInstantMessagingEnabled");
            }

            // send stats for game analytics
            var metricContext = MetricContextBuilder
                .New()
                .Add("FixtureId", fixtureId)
                .Build();

            // A second flag count is taken with `includeIncompleteActions` set to false, so this
            // metric and the count in the command can differ. The metric is tagged with the
            // fixture id through the context built above.
            Instrument.IncrementCounter("Flags.Total", _matchAggregator.GetFlagCount(fixtureId, false), metricContext);
            // Exactly one of the two completion counters is incremented, depending on whether the
            // existing-game provider reports the fixture as remote.
            Instrument.IncrementCounter(
                _existingGameProvider.IsRemoteGame(fixtureId)
                    ? "RemoteGamesCompleted"
                    : "ManualGamesCompleted");
        }

        /// <summary>
        /// Unlike most DTOs in this hub, `scoreStatus` is passed to the command without a
        /// conversion extension.
        /// </summary>
        public async System.Threading.Tasks.Task ChangeScoreStatus(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, ScoreStatusDto scoreStatus)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);

            var cmd = new ChangeScoreStatusCommand(
                Guid.NewGuid(),
                requestMetadata.CorrelationId,
                fixtureId,
                time,
                scoreStatus);

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The count is passed as an integer without any range check here.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateSpectatorsCount(RequestMetadata requestMetadata, string fixtureId, int spectatorsCount)
        {
            var cmd = new UpdateSpectatorsCountCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, spectatorsCount);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Resolves container ids to primary action ids and finds an anchor in the target
        /// container. Both lookups happen before the command, so the move is computed from the read
        /// model as it stands at the time of the call.
        /// </summary>
        public async System.Threading.Tasks.Task MoveGameActions(RequestMetadata requestMetadata, string fixtureId, int[] containerIds, int targetContainerId)
        {
            // Turns the selected containers into the primary game action ids that the command
            // actually moves.
            var primaryActionIds = _matchAggregator.GetPrimaryGameActionIdsByContainers(fixtureId, containerIds);
            // The last primary action of the target container is sent as the point the moved
            // actions are placed against.
            var lastActionNo = _matchAggregator.GetLastPrimaryAction(fixtureId, targetContainerId);

            var cmd = new MoveGameActionsCommand(
                Guid.NewGuid(),
                requestMetadata.CorrelationId,
                fixtureId,
                primaryActionIds,
                lastActionNo
            );
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Identified by action id only.
        /// </summary>
        public async System.Threading.Tasks.Task ConfirmGameAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            var cmd = new ConfirmGameActionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The period time is required here. The command gets both the request timestamp and the
        /// period time, so the wall-clock moment and the game-clock reading travel together.
        /// </summary>
        public async System.Threading.Tasks.Task StartClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds)
        {
            await ExecuteCommand(new StartClockCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc, periodTimeInMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// Same pairing as `StartClock`: the request timestamp plus the clock reading at the moment
        /// it stopped.
        /// </summary>
        public async System.Threading.Tasks.Task StopClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds)
        {
            await ExecuteCommand(new StopClockCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc, periodTimeInMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// Sends both readings, so the change can be derived from them. For example, 600000 before
        /// and 595000 after gives a 5-second difference.
        /// </summary>
        public async System.Threading.Tasks.Task AdjustClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeBeforeChangeInMilliseconds, int periodTimeAfterChangeInMilliseconds)
        {
            await ExecuteCommand(new AdjustClockCommand(
                Guid.NewGuid(),
                requestMetadata.CorrelationId,
                fixtureId,
                requestMetadata.TimeStampUtc,
                periodTimeBeforeChangeInMilliseconds.Milliseconds(),
                periodTimeAfterChangeInMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// The hub name `SetupPeriod` maps to `SetupNextPeriodCommand`, which carries no time.
        /// </summary>
        public async System.Threading.Tasks.Task SetupPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new SetupNextPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The request timestamp is the only time sent when the next period starts.
        /// </summary>
        public async System.Threading.Tasks.Task StartNextPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new StartNextPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc));
        }

        /// <summary>
        /// The hub name `EndPeriod` maps to `FinishCurrentPeriodCommand`.
        /// </summary>
        public async System.Threading.Tasks.Task EndPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new FinishCurrentPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// Carries only the fixture id.
        /// </summary>
        public async System.Threading.Tasks.Task ConfirmPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new ConfirmCurrentPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// Separate from `EndPeriod`: it sends `ForceEndCurrentPeriodCommand` instead of
        /// `FinishCurrentPeriodCommand`.
        /// </summary>
        public async System.Threading.Tasks.Task ForceEndPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new ForceEndCurrentPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId));
        }

        /// <summary>
        /// The two booleans choose which transitions of the current period are deleted. The request
        /// timestamp is attached as `ActualTimeUtc`.
        /// </summary>
        public async System.Threading.Tasks.Task DeleteCurrentPeriodTransition(RequestMetadata requestMetadata, string fixtureId, bool includeEndedToPendingDeletion, bool includePendingToStartedDeletion)
        {
            var cmd = new DeleteCurrentPeriodTransitionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                ActualTimeUtc = requestMetadata.TimeStampUtc,
                IncludeEndedToPendingDeletion = includeEndedToPendingDeletion,
                IncludePendingToStartedDeletion = includePendingToStartedDeletion
            };
             await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Sets one player per team for the jump ball, by player id.
        /// </summary>
        public async System.Threading.Tasks.Task SetupJumpBallPlayers(RequestMetadata requestMetadata, string fixtureId, int team1PlayerId, int team2PlayerId)
        {
            await ExecuteCommand(new SetupJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team1PlayerId, team2PlayerId));
        }

        /// <summary>
        /// The team that gained the ball is converted to the command team id. The period time is
        /// optional, as in other `ClockTime` uses.
        /// </summary>
        public async System.Threading.Tasks.Task RecordJumpBallRecovery(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, TeamIdDto teamHavingBall)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new RegisterJumpBallRecoveryCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, teamHavingBall.ToCommandTeamId());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Records the jump ball at the request timestamp, then counts a game start.
        /// </summary>
        public async System.Threading.Tasks.Task RecordJumpBall(RequestMetadata requestMetadata, string fixtureId)
        {
            var cmd = new RegisterJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc);
            await ExecuteCommand(cmd);

            // Runs only after the command is awaited without throwing. Remote and manual game
            // starts go to different counters.
            Instrument.IncrementCounter(_existingGameProvider.IsRemoteGame(fixtureId)
                                            ? "RemoteGamesStarted"
                                            : "ManualGamesStarted");
        }

        /// <summary>
        /// Replaces the players and the winner of an existing jump ball. A null
        /// `isFlaggedForReview` is passed on as null.
        /// </summary>
        public async System.Threading.Tasks.Task EditJumpBall(RequestMetadata requestMetadata, string fixtureId, int jumpBallId, int team1Player, int team2Player, TeamIdDto winnerTeamId, bool? isFlaggedForReview)
        {
            var cmd = new EditJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, jumpBallId, team1Player, team2Player, winnerTeamId.ToCommandTeamId(), isFlaggedForReview);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Built with an initializer. The reason view-model enum is converted to the command's
        /// jump-ball situation reason.
        /// </summary>
        public async System.Threading.Tasks.Task RecordJumpBallSituation(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, ActionViewModels.JumpBall.JumpBallSituationReason reason)
        {
            var cmd = new RegisterJumpBallSituationCommand
            {
                FixtureId = fixtureId,
                Id = Guid.NewGuid(),
                CorrelationId = requestMetadata.CorrelationId,
                ClockTime = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc),
                Reason = reason.ToCommandJumpBallSituationReason(),
            };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same fields as `RecordJumpBallSituation` plus the action id being edited and the
        /// optional review flag.
        /// </summary>
        public async System.Threading.Tasks.Task EditJumpBallSituation(RequestMetadata requestMetadata, string fixtureId, int jumpBallSituationId, int? periodTimeInMilliseconds, ActionViewModels.JumpBall.JumpBallSituationReason reason, bool? isFlaggedForReview)
        {
            var cmd = new EditJumpBallSituationCommand
            {
                Id = Guid.NewGuid(),
                CorrelationId = requestMetadata.CorrelationId,
                FixtureId = fixtureId,
                GameActionId = jumpBallSituationId,
                ClockTime = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc),
                Reason = reason.ToCommandJumpBallSituationReason(),
                IsFlaggedForReview = isFlaggedForReview
            };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Insert pattern used across the hub: a position relative to existing actions, plus an
        /// insert time converted with the request timestamp, so an action can be placed into past
        /// play.
        /// </summary>
        public async System.Threading.Tasks.Task InsertJumpBallSituation(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, ActionViewModels.JumpBall.JumpBallSituationReason reason)
        {
            var cmd = new InsertJumpBallSituationCommand(
                Guid.NewGuid(),
                requestMetadata.CorrelationId,
                fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                reason.ToCommandJumpBallSituationReason());

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The turnover subtype is not chosen by the client. It comes from the fixture's ruleset
        /// setting `JumpBallTurnoverType`, so two fixtures with different rulesets can record
        /// different subtypes for the same call.
        /// </summary>
        public async System.Threading.Tasks.Task RecordJumpBallSituationResolutionWithTurnover(RequestMetadata requestMetadata, string fixtureId, int jumpBallSituationId, int turnoverPlayerId, int? stealPlayerId)
        {
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(fixtureId);
            var cmd = new ResolveJumpBallWithTurnoverCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc, jumpBallSituationId, turnoverPlayerId,
                gameRuleset.Game.JumpBallTurnoverType.ToCommandActionSubtype(), stealPlayerId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// A null `reboundPlayerId` is passed through, so a rebound can be recorded without a
        /// player.
        /// </summary>
        public async System.Threading.Tasks.Task RecordJumpBallSituationResolutionWithRebound(RequestMetadata requestMetadata, string fixtureId, int jumpBallSituationId, int? reboundPlayerId)
        {
            var cmd = new ResolveJumpBallWithReboundCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, requestMetadata.TimeStampUtc, jumpBallSituationId, reboundPlayerId);
            await ExecuteCommand(cmd);

        }

        /// <summary>
        /// Pure read that is delegated to the jump-ball aggregator. The metadata is not used.
        /// </summary>
        public ActionViewModels.JumpBall.JumpBallSituationReason[] GetApplicableJumpBallSituationReasons(RequestMetadata requestMetadata, string fixtureId)
        {
            return _jumpBallAggregator.GetApplicableJumpBallSituationReasons(fixtureId);
        }

        /// <summary>
        /// The subtype and team are converted to command types. The period time may be null.
        /// </summary>
        public async System.Threading.Tasks.Task RecordTimeOut(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype subtype, TeamIdDto team)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new RegisterTimeOutCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, subtype.ToCommandActionSubtype(), team.ToCommandTeamId());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The `InsertTimeOutCommand` arguments put the team before the subtype, the reverse of
        /// `RegisterTimeOutCommand`. Keep that order if you change this call.
        /// </summary>
        public async System.Threading.Tasks.Task InsertTimeOut(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype subtype, TeamIdDto team, bool isBloodRule, bool isCallReview)
        {
            var cmd = new InsertTimeOutCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                team.ToCommandTeamId(), subtype.ToCommandActionSubtype(), isBloodRule, isCallReview);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Unlike `RecordTimeOut`, the period time is required here, so the edited time-out always
        /// carries a period value.
        /// </summary>
        public async System.Threading.Tasks.Task EditTimeOut(RequestMetadata requestMetadata, string fixtureId, int timeoutId, int periodTimeInMilliseconds, Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype subtype, TeamIdDto team, bool isBloodRule, bool isCallReview, bool? isFlaggedForReview)
        {
            var time = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new EditTimeOutCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, timeoutId, time, team.ToCommandTeamId(), subtype.ToCommandActionSubtype(), isBloodRule, isCallReview, isFlaggedForReview);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Player ids are longs, one array per team. Array length is not checked here.
        /// </summary>
        public async System.Threading.Tasks.Task SetStartingFive(RequestMetadata requestMetadata, string fixtureId, long[] team1PlayersIds, long[] team2PlayersIds)
        {
            var cmd = new SetStartingFiveCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team1PlayersIds, team2PlayersIds);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same shape as `SetStartingFive`, sent as a separate edit command.
        /// </summary>
        public async System.Threading.Tasks.Task EditStartingFive(RequestMetadata requestMetadata, string fixtureId, long[] team1PlayerIds, long[] team2PlayerIds)
        {
            var cmd = new EditStartingFiveCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team1PlayerIds, team2PlayerIds);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Both teams' player lists go in one command with one required period time.
        /// </summary>
        public async System.Threading.Tasks.Task RecordSubstitution(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, long[] team1PlayerIds, long[] team2PlayerIds)
        {
            var time = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            var cmd = new RegisterSubstitutionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, team1PlayerIds, team2PlayerIds);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The arrays hold the players on court for each team after the inserted substitution.
        /// </summary>
        public async System.Threading.Tasks.Task InsertSubstitutionGroup(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
        {
            var cmd = new InsertSubstitutionCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                team1PlayersOnCourt, team2PlayersOnCourt);

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// A substitution group is identified by a Guid, unlike most actions here, which use an int
        /// id. The review flag is set through the initializer.
        /// </summary>
        public async System.Threading.Tasks.Task EditSubstitutionGroup(RequestMetadata requestMetadata, string fixtureId, Guid substitutionGroupId, int periodTimeInMilliseconds, long[] team1PlayersOnCourt, long[] team2PlayersOnCourt, bool? isFlaggedForReview)
        {
            var cmd = new EditSubstitutionGroupCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, substitutionGroupId, new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc),
                team1PlayersOnCourt, team2PlayersOnCourt)
            {
                IsFlaggedForReview = isFlaggedForReview
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Records the participation at an optional period time; no players are attached here.
        /// </summary>
        public async System.Threading.Tasks.Task RecordParticipation(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds)
        {
            var cmd = new RegisterParticipationCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc));
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The player is identified by a long id within the given participation and team.
        /// </summary>
        public async System.Threading.Tasks.Task RegisterPlayerToParticipation(RequestMetadata requestMetadata, string fixtureId, int participationId, long playerId, TeamIdDto teamId)
        {
            var cmd = new RegisterPlayerToParticipationCommand(Guid.NewGuid(), Guid.NewGuid(), fixtureId, participationId, playerId, teamId.ToCommandTeamId());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Reverses `RegisterPlayerToParticipation` for the same participation, player and team.
        /// </summary>
        public async System.Threading.Tasks.Task UnregisterPlayerFromParticipation(RequestMetadata requestMetadata, string fixtureId, int participationId, long playerId, TeamIdDto teamId)
        {
            var cmd = new UnregisterPlayerFromParticipationCommand(Guid.NewGuid(), Guid.NewGuid(), fixtureId, participationId, playerId, teamId.ToCommandTeamId());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Replaces both teams' player lists for the participation. The time and the review flag
        /// are optional.
        /// </summary>
        public async System.Threading.Tasks.Task EditParticipation(RequestMetadata requestMetadata, string fixtureId, int participationId, long[] team1PlayerIds, long[] team2PlayerIds, int? periodTimeInMilliseconds, bool? isFlaggedForReview)
        {
            var cmd = new EditParticipationCommand(Guid.NewGuid(), Guid.NewGuid(), fixtureId, participationId, team1PlayerIds, team2PlayerIds, new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc), isFlaggedForReview);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The position and insert time are converted the same way as in the other insert methods.
        /// The team arrays are passed unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task InsertParticipation(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, long[] team1PlayerIds, long[] team2PlayerIds, int? periodTimeInMilliseconds)
        {
            var cmd = new InsertParticipationCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                team1PlayerIds, team2PlayerIds);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Records only the team, time and location. The subtype starts as `ActionSubtype.None`;
        /// `AssignFoulType` sends the command that sets it for an existing foul.
        /// </summary>
        public async System.Threading.Tasks.Task RecordFoul(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId, int? periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);

            var cmd = new RegisterFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, teamId.ToCommandTeamId(), ActionSubtype.None, position.ToCommandCourtLocationInfo());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Builds the technical-foul command from the team and time, with the subtype set to
        /// `ActionSubtype.None`.
        /// </summary>
        public async System.Threading.Tasks.Task RecordTechnicalFoul(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId, int? periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);

            var cmd = new RegisterTechnicalFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, teamId.ToCommandTeamId(), ActionSubtype.None);
            await ExecuteCommand(cmd);
        }


        /// <summary>
        /// Shortcut that routes through `AssignFoulType` with `FoulSubtype.BenchTechnical`.
        /// </summary>
        public async System.Threading.Tasks.Task AllocateFoulToBench(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await AssignFoulType(requestMetadata, fixtureId, foulId, FoulSubtype.BenchTechnical);
        }

        /// <summary>
        /// Shortcut that routes through `AssignFoulType` with
        /// `FoulSubtype.AdministrativeTechnical`.
        /// </summary>
        public async System.Threading.Tasks.Task AllocateFoulToTeam(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await AssignFoulType(requestMetadata, fixtureId, foulId, FoulSubtype.AdministrativeTechnical);
        }

        /// <summary>
        /// Both the person and the role are nullable and are passed unchanged into the command.
        /// </summary>
        public async System.Threading.Tasks.Task AllocateFoul(RequestMetadata requestMetadata, string fixtureId, int foulId, int? personId, PersonRole? role)
        {
            var cmd = new AllocateFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, personId, role);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Also serves the bench and administrative shortcuts. The view-model subtype is converted
        /// with `ToCommandActionType`.
        /// </summary>
        public async System.Threading.Tasks.Task AssignFoulType(RequestMetadata requestMetadata, string fixtureId, int foulId, ActionViewModels.Foul.FoulSubtype subtype)
        {
            var cmd = new AssignFoulTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, subtype.ToCommandActionType());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The count is nullable. The conversion extension receives the nullable value directly.
        /// </summary>
        public async System.Threading.Tasks.Task AwardFreeThrows(RequestMetadata requestMetadata, string fixtureId, int foulId, AwardedFreeThrows? freeThrowsCount)
        {
            var cmd = new AwardFoulWithFreeThrowsCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, freeThrowsCount.ToCommandAwardedFreeThrows());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Sets the compensated flag on an existing foul by foul id.
        /// </summary>
        public async System.Threading.Tasks.Task SetFoulIsCompensated(RequestMetadata requestMetadata, string fixtureId, int foulId, bool isCompensated)
        {
            var cmd = new SetFoulIsCompensatedCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, isCompensated);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// A pure read: the aggregator works out the suggestion for the foul id.
        /// </summary>
        public FreeThrowSuggestionModel GetDefaultNumberOfFreeThrows(RequestMetadata requestMetadata, string fixtureId, int foulId)
            => _matchAggregator.GetFreeThrowSuggestions(fixtureId, foulId);

        /// <summary>
        /// Read-only; the aggregator returns detailed free-throw suggestions for the foul.
        /// </summary>
        public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(RequestMetadata requestMetadata, string fixtureId, int foulId)
            => _matchAggregator.GetDetailedFreeThrowSuggestions(fixtureId, foulId);

        /// <summary>
        /// Returns null when the aggregator has no free-throw container set id for the fixture.
        /// </summary>
        public Guid? GetLastFreeThrowContainerSetId(RequestMetadata requestMetadata, string fixtureId)
            => _matchAggregator.GetLastFreeThrowContainerSetId(fixtureId);

        /// <summary>
        /// Replaces every editable foul field at once. The location, team, subtype and free-throw
        /// count are converted, while the person id, role and foul-on player are passed unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task EditFoul(RequestMetadata requestMetadata, string fixtureId, int foulId, int? periodTimeInMilliseconds, ActionPositionViewModel location, TeamIdDto teamId, long? personId, PersonRole? personRole, FoulSubtype foulType, AwardedFreeThrows freeThrowCount, int? foulOnPlayerId, bool? isFlaggedForReview, bool isCompensatingFoul)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new EditFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, time,
                location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), personId, personRole, foulType.ToCommandActionType(), freeThrowCount.ToCommandAwardedFreeThrows(),
                foulOnPlayerId, isFlaggedForReview, isCompensatingFoul);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same fields as `EditFoul`, but placed by relative position and insert time.
        /// `isCompensatingFoul` is nullable here, whereas `EditFoul` takes a plain bool.
        /// </summary>
        public async System.Threading.Tasks.Task InsertFoul(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, ActionPositionViewModel location, TeamIdDto teamId, long? personId, PersonRole? personRole, FoulSubtype foulType, AwardedFreeThrows freeThrowCount, int? foulOnPlayerId, bool? isCompensatingFoul)
        {
            var cmd = new InsertFoulCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), personId, personRole, foulType.ToCommandActionType(), freeThrowCount.ToCommandAwardedFreeThrows(),
                foulOnPlayerId, isCompensatingFoul);

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// `masterActionNo` names the foul this is attached to. The int player id is widened to the
        /// long the command expects.
        /// </summary>
        public async System.Threading.Tasks.Task RecordFoulOn(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterFoulOnCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo, (long)playerId));
        }

        /// <summary>
        /// Removes the foul-on entry by foul id.
        /// </summary>
        public async System.Threading.Tasks.Task RecordNoFoulOn(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await ExecuteCommand(new RemoveFoulOnCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId));
        }

        /// <summary>
        /// The player id stays an int here, unlike `RecordFoulOn`, which widens it to long.
        /// </summary>
        public async System.Threading.Tasks.Task EditFoulOn(RequestMetadata requestMetadata, string fixtureId, int foulOnId, int playerId, bool? isFlaggedForReview)
        {
            await ExecuteCommand(new EditFoulOnCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulOnId, playerId, isFlaggedForReview));
        }

        /// <summary>
        /// Identified only by the foul id it compensates.
        /// </summary>
        public async System.Threading.Tasks.Task RecordCompensationFoul(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await ExecuteCommand(new RegisterCompensationFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId));
        }

        /// <summary>
        /// The subtype DTO is passed without conversion. The player id may be null.
        /// </summary>
        public async System.Threading.Tasks.Task RecordTechnicalCompensationFoul(RequestMetadata requestMetadata, string fixtureId, int foulId, int? playerId, ActionSubtypeDto foulSubtype)
        {
            await ExecuteCommand(new RegisterTechnicalCompensationFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId, playerId, foulSubtype));
        }

        /// <summary>
        /// Only an optional period time is recorded; participants are added through the fight
        /// methods below.
        /// </summary>
        public async System.Threading.Tasks.Task RecordFightingFoul(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds)
        {
            var cmd = new RegisterFightingFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc));
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Inserted by relative position and insert time, like the other insert methods.
        /// </summary>
        public async System.Threading.Tasks.Task InsertFightingFoul(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime)
        {
            var cmd = new InsertFightingFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(), insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc));
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Adds or removes one person from the fight, depending on `isParticipating`. The role is
        /// passed as given.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateFightParticipant(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamIdDto teamId, long personId, PersonRole role, bool isParticipating)
        {
            var cmd = new UpdateFightParticipantCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId, teamId.ToCommandTeamId(), personId, role, isParticipating);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The role here is the action-logging `PersonRole` and is converted with
        /// `ToCommandPersonRole`, unlike `UpdateFightParticipant`, which passes its role unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task SetFightingType(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamIdDto teamId, long personId, ActionLogging.PersonRole role, ActionViewModels.Foul.FoulSubtype foulSubtype)
        {
            var cmd = new SetFightingTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId, teamId.ToCommandTeamId(), personId, role.ToCommandPersonRole(), foulSubtype.ToCommandActionType());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Sets the count of accompanying delegation members for one team in the fight action.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateFightingAccompanyingDelegationMemberCount(RequestMetadata requestMetadata, string fixtureId, int gameActionId, TeamIdDto teamId, int count)
        {
            var cmd = new UpdateFightingAccompanyingDelegationMembersCountCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId, teamId.ToCommandTeamId(), count);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Sets both teams' free-throw totals for the fight action in one command.
        /// </summary>
        public async System.Threading.Tasks.Task SetTotalFightingFreeThrowsCount(RequestMetadata requestMetadata, string fixtureId, int gameActionId, int team1Count, int team2Count)
        {
            var cmd = new SetTotalFreeThrowsCountCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId, team1Count, team2Count);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Records which team issued the challenge, at an optional period time.
        /// </summary>
        public async System.Threading.Tasks.Task RecordHeadCoachChallenge(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, TeamIdDto teamId)
        {
            var cmd = new RegisterHeadCoachChallengeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc), teamId.ToCommandTeamId());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Converts the view-model subtype with `ToCommandChallengeSubtype` for the challenge id
        /// given.
        /// </summary>
        public async System.Threading.Tasks.Task AssignHeadCoachChallengeType(RequestMetadata requestMetadata, string fixtureId, int headCoachChallengeId, HeadCoachChallengeSubType subType)
        {
            var cmd = new AssignHeadCoachChallengeTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, headCoachChallengeId,
                subType.ToCommandChallengeSubtype());
           await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The outcome view model is converted with `ToCommandChallengeOutcome`.
        /// </summary>
        public async System.Threading.Tasks.Task AssignHeadCoachChallengeOutcome(RequestMetadata requestMetadata, string fixtureId, int headCoachChallengeId, HeadCoachChallengeOutcome outcome)
        {
            var cmd = new AssignHeadCoachChallengeOutcomeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, headCoachChallengeId, outcome.ToCommandChallengeOutcome());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The subtype is nullable, and the nullable value goes directly into the conversion
        /// extension.
        /// </summary>
        public async System.Threading.Tasks.Task InsertHeadCoachChallenge(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position,
            InsertTime insertTime, TeamIdDto teamId, HeadCoachChallengeOutcome outcome, HeadCoachChallengeSubType? subType)
        {
            var cmd = new InsertHeadCoachChallengeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc), teamId.ToCommandTeamId(), outcome.ToCommandChallengeOutcome(), subType.ToCommandChallengeSubtype());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Replaces the team, outcome, subtype and time. The review flag stays null when the client
        /// sends none.
        /// </summary>
        public async System.Threading.Tasks.Task EditHeadCoachChallenge(RequestMetadata requestMetadata, string fixtureId, int headCoachChallengeId, int? periodTimeInMilliseconds,
            TeamIdDto teamId, HeadCoachChallengeOutcome outcome, HeadCoachChallengeSubType? subType, bool? isFlaggedForReview)
        {
            var cmd = new EditHeadCoachChallengeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, headCoachChallengeId,
                new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc),
                teamId.ToCommandTeamId(), outcome.ToCommandChallengeOutcome(), subType.ToCommandChallengeSubtype(), isFlaggedForReview);
           await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Changes only the period time of the challenge. A null period time still produces a
        /// `ClockTime` carrying the timestamp.
        /// </summary>
        public async System.Threading.Tasks.Task SetHeadCoachChallengePeriodTime(RequestMetadata requestMetadata, string fixtureId, int headCoachChallengeId, int? periodTimeInMilliseconds)
        {
            var cmd = new SetHeadCoachChallengePeriodTimeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, headCoachChallengeId,
                new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc));
           await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Records the team, time and court location. The player is attached later through
        /// `AllocateTurnover`.
        /// </summary>
        public async System.Threading.Tasks.Task RecordTurnover(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId, int? periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);

            var cmd = new RegisterTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, teamId.ToCommandTeamId(), position.ToCommandCourtLocationInfo());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// A null player id is passed through, which lets a turnover stay without a player.
        /// </summary>
        public async System.Threading.Tasks.Task AllocateTurnover(RequestMetadata requestMetadata, string fixtureId, int turnoverId, int? playerId)
        {
            var cmd = new AllocateTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, turnoverId, playerId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The hub name says subtype, but the command sent is `AssignTurnoverTypeCommand`, built
        /// from the converted turnover type.
        /// </summary>
        public async System.Threading.Tasks.Task ChangeTurnoverSubtype(RequestMetadata requestMetadata, string fixtureId, int turnoverId, ActionViewModels.Turnover.TurnoverSubtype subtype)
        {
            var cmd = new AssignTurnoverTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, turnoverId, subtype.ToCommandActionType());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The nullable ints are widened to nullable longs while null is kept. For example, 23
        /// becomes 23L, and a missing id stays null instead of becoming 0.
        /// </summary>
        public async System.Threading.Tasks.Task InsertTurnover(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, ActionPositionViewModel location, TeamIdDto teamId, int? playerId, ActionViewModels.Turnover.TurnoverSubtype turnoverType, int? stealPlayerId)
        {
            var cmd = new InsertTurnoverCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), playerId.HasValue ? (long)playerId : (long?)null, turnoverType.ToCommandActionType(), stealPlayerId.HasValue ? (long)stealPlayerId : (long?)null);

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same widening as `InsertTurnover`. The period time is optional, and the review flag
        /// passes through.
        /// </summary>
        public async System.Threading.Tasks.Task EditTurnover(RequestMetadata requestMetadata, string fixtureId, int turnoverId, int? periodTimeInMilliseconds, ActionPositionViewModel location, TeamIdDto teamId, int? playerId, ActionViewModels.Turnover.TurnoverSubtype turnoverType, int? stealPlayerId, bool? isFlaggedForReview)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new EditTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, turnoverId, time, location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), playerId.HasValue ? (long)playerId : (long?)null,
                turnoverType.ToCommandActionType(), stealPlayerId.HasValue ? (long)stealPlayerId : (long?)null, isFlaggedForReview);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Marks the action named by `masterActionNo` as having no steal.
        /// </summary>
        public async System.Threading.Tasks.Task AssignNoSteal(RequestMetadata requestMetadata, string fixtureId, int masterActionNo)
        {
            await ExecuteCommand(new AssignNoStealCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo));
        }

        /// <summary>
        /// The player id is widened to long. The steal is attached to the action `masterActionNo`.
        /// </summary>
        public async System.Threading.Tasks.Task RecordSteal(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterStealCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo, (long)playerId));
        }

        /// <summary>
        /// The client sends "missed", and the command expects "succeeded".
        /// </summary>
        public async System.Threading.Tasks.Task RecordFieldGoal(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId, bool missed, int? periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            // The flag is inverted: `missed = true` is sent as `false`, and `missed = false` as
            // `true`.
            var cmd = new RegisterFieldGoalCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, teamId.ToCommandTeamId(), !missed, position.ToCommandCourtLocationInfo());
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Attaches a player by widening the int id to long.
        /// </summary>
        public async System.Threading.Tasks.Task AllocateFieldGoalToPlayer(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, int playerId)
        {
            await ExecuteCommand(new AllocateFieldGoalToPlayerCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, fieldGoalId, (long)playerId));
        }

        /// <summary>
        /// Updates the team, location and success together, so a changed team is never sent without
        /// its matching location and result.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateFieldGoalTeam(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, ActionPositionViewModel location, TeamIdDto teamId, bool succeeded)
        {
            var cmd = new UpdateFieldGoalTeamCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, fieldGoalId, location.ToCommandCourtLocationInfo(), teamId.ToCommandTeamId(), succeeded);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Converts the shot type and sends the fast-break flag with it.
        /// </summary>
        public async System.Threading.Tasks.Task AssignShotType(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, FieldGoalSubtype shotType, bool isFastBreak)
        {
            await ExecuteCommand(new AssignFieldGoalShotTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, fieldGoalId, shotType.ToCommandShotType(), isFastBreak));
        }

        /// <summary>
        /// The only time this insert sends is the rebound time. The shot itself is placed by
        /// position and insert time.
        /// </summary>
        public async System.Threading.Tasks.Task InsertFieldGoal(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, ActionPositionViewModel location, TeamIdDto teamId, int? playerId, bool succeeded, FieldGoalSubtype shotType, bool isFastBreak, int? assistPlayerId, int? blockPlayerId, int? reboundPeriodTimeInMilliseconds, TeamIdDto? reboundTeamId, int? reboundPlayerId, bool isDeadBallRebound)
        {
            // A missing rebound time becomes 0 ms, not null. The rebound team likewise falls back
            // to the enum's default value, so both are always sent.
            var time = new ClockTime(reboundPeriodTimeInMilliseconds.GetValueOrDefault().Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new InsertFieldGoalCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), playerId.HasValue ? (long)playerId : (long?)null,
                succeeded, shotType.ToCommandShotType(), isFastBreak,
                assistPlayerId.HasValue ? (long)assistPlayerId : (long?)null,
                blockPlayerId.HasValue ? (long)blockPlayerId : (long?)null,
                time, reboundTeamId.GetValueOrDefault().ToCommandTeamId(), reboundPlayerId.HasValue ? (long)reboundPlayerId : (long?)null)
            {
                IsDeadBallRebound = isDeadBallRebound
            };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Builds two clock readings: the shot time, which may lack a period value, and the rebound
        /// time, which defaults to 0 ms like `InsertFieldGoal`.
        /// </summary>
        public async System.Threading.Tasks.Task EditFieldGoal(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, int? periodTimeInMilliseconds, ActionPositionViewModel location, TeamIdDto teamId, int? playerId, bool succeeded, FieldGoalSubtype shotType, bool isFastBreak, int? assistPlayerId, int? blockPlayerId, int? reboundPeriodTimeInMilliseconds, TeamIdDto? reboundTeamId, int? reboundPlayerId, bool isDeadBallRebound, bool? isFlaggedForReview)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            // Uses `GetValueOrDefault`, so a null rebound time is sent as zero milliseconds and
            // never as an empty clock time.
            var reboundTime = new ClockTime(reboundPeriodTimeInMilliseconds.GetValueOrDefault().Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new EditFieldGoalCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, fieldGoalId, time,
                location.ToCommandCourtLocationInfo(),
                teamId.ToCommandTeamId(), playerId.HasValue ? (long)playerId : (long?)null,
                succeeded, shotType.ToCommandShotType(), isFastBreak,
                assistPlayerId.HasValue ? (long)assistPlayerId : (long?)null,
                blockPlayerId.HasValue ? (long)blockPlayerId : (long?)null,
                reboundTime, reboundTeamId.GetValueOrDefault().ToCommandTeamId(), reboundPlayerId.HasValue ? (long)reboundPlayerId : (long?)null, isFlaggedForReview)
            {
                IsDeadBallRebound = isDeadBallRebound
            };
            await ExecuteCommand(cmd);
        }

        /*** FREE THROWS ***/

        public async System.Threading.Tasks.Task RecordFreeThrow(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, int foulId, bool wasMade, int playerId, bool isFastBreak, int? assistPlayerId, Guid setId)
        {
            // Each free throw is tied to its foul and to a set Guid, which groups throws from the
            // same sequence. The optional assist id is widened to long.
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new RegisterFreeThrowCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time,
                foulId, playerId, wasMade, isFastBreak, assistPlayerId.HasValue ? (long)assistPlayerId : (long?)null, setId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The assist id is passed as a nullable int, without the long conversion used elsewhere.
        /// </summary>
        public async System.Threading.Tasks.Task SetFreeThrowResult(RequestMetadata requestMetadata, string fixtureId, int freeThrowId, bool succeeded, int? assistPlayerId)
        {
            await ExecuteCommand(new SetFreeThrowResultCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, freeThrowId, succeeded, assistPlayerId));
        }

        /// <summary>
        /// Inserts a whole series: `shotResults` holds one entry per throw, for example [true,
        /// false] for a made first and a missed second.
        /// </summary>
        public async System.Threading.Tasks.Task InsertFreeThrows(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, InsertTime insertTime, int? foulId, TeamIdDto teamId, int playerId, bool[] shotResults, bool fastBreak, TeamIdDto? reboundTeamId, int? reboundPlayerId, int? reboundTimeInMilliseconds, int? assistPlayerId, bool isDeadBallRebound, AwardedFreeThrows awardedFreeThrows)
        {
            // Unlike the field-goal methods, a missing rebound time gives a null `ClockTime`
            // instead of 0 ms. The rebound team still falls back to its default enum value.
            var reboundTime = reboundTimeInMilliseconds.HasValue ? new ClockTime(reboundTimeInMilliseconds.Value.Milliseconds(), requestMetadata.TimeStampUtc) : null;
            var cmd = new InsertFreeThrowsCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToCommandGameActionRelativePosition(),
                foulId,
                insertTime.ToCommandInsertTime(requestMetadata.TimeStampUtc),
                teamId.ToCommandTeamId(), playerId, shotResults, fastBreak, reboundTeamId.GetValueOrDefault().ToCommandTeamId(),
                reboundPlayerId.HasValue ? (long)reboundPlayerId : (long?)null, reboundTime,
                assistPlayerId.HasValue ? (long)assistPlayerId : (long?)null)
            {
                IsDeadBallRebound = isDeadBallRebound,
                AwardedFreeThrows = awardedFreeThrows.ToCommandAwardedFreeThrows()
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Replaces the whole series identified by `setId`, with the same shape as
        /// `InsertFreeThrows` plus the time and review flag.
        /// </summary>
        public async System.Threading.Tasks.Task EditFreeThrows(RequestMetadata requestMetadata, string fixtureId, int? periodTimeInMilliseconds, int? foulId, TeamIdDto teamId, int playerId, bool[] shotResults, bool fastBreak, TeamIdDto? reboundTeamId, int? reboundPlayerId, bool isDeadBallRebound, int? reboundTimeInMilliseconds, int? assistPlayerId, Guid setId, AwardedFreeThrows awardedFreeThrows, bool? isFlaggedForReview)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            // A null rebound time stays a null clock, matching `InsertFreeThrows`.
            var reboundTime = reboundTimeInMilliseconds.HasValue ? new ClockTime(reboundTimeInMilliseconds.Value.Milliseconds(), requestMetadata.TimeStampUtc) : null;
            var cmd = new EditFreeThrowsCommand(
                Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                foulId,
                time,
                teamId.ToCommandTeamId(), playerId, shotResults, fastBreak,
                reboundTeamId.GetValueOrDefault().ToCommandTeamId(), reboundPlayerId.HasValue ? (long)reboundPlayerId : (long?)null,
                reboundTime, assistPlayerId.HasValue ? (long)assistPlayerId : (long?)null, setId
                )
            {
                IsDeadBallRebound = isDeadBallRebound,
                AwardedFreeThrows = awardedFreeThrows.ToCommandAwardedFreeThrows(),
                IsFlaggedForReview = isFlaggedForReview
            };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Closes the free-throw sequence of the given foul.
        /// </summary>
        public async System.Threading.Tasks.Task FinishFreeThrowSequence(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await ExecuteCommand(new FinishFreeThrowSequenceCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, foulId));
        }

        /// <summary>
        /// Validates before building anything, so a rejected call sends no command.
        /// </summary>
        public async System.Threading.Tasks.Task RecordRebound(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int? periodTimeInMilliseconds, TeamIdDto team, int? playerId, bool isDeadBall)
        {
            // A dead-ball rebound cannot name a player. `isDeadBall = true` with player 7 throws,
            // while `isDeadBall = true` with null continues.
            if (isDeadBall && playerId.HasValue)
            {
                throw new ArgumentException("Rebound cannot be specified as individual and a dead ball at the same time.");
            }

            // `masterActionNo` is sent as `ShotId`, the shot being rebounded. The player id stays
            // a nullable int.
            var cmd = new RegisterReboundCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                ClockTime = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc),
                ShotId = masterActionNo,
                Team = team.ToCommandTeamId(),
                PlayerId = playerId,
                IsDeadBall = isDeadBall,
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Attaches the blocker to `masterActionNo`, widening the id to long.
        /// </summary>
        public async System.Threading.Tasks.Task RecordBlock(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterBlockCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo, (long)playerId));
        }

        /// <summary>
        /// Attaches the assisting player to `masterActionNo`, widening the id to long.
        /// </summary>
        public async System.Threading.Tasks.Task RecordAssist(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterAssistCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo, (long)playerId));
        }

        /// <summary>
        /// Marks `masterActionNo` as having no assist.
        /// </summary>
        public async System.Threading.Tasks.Task AssignNoAssist(RequestMetadata requestMetadata, string fixtureId, int masterActionNo)
        {
            await ExecuteCommand(new AssignNoAssistCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo));
        }

        /// <summary>
        /// Tied to an existing field goal by id, at an optional period time.
        /// </summary>
        public async System.Threading.Tasks.Task RecordShotClockViolation(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, int? periodTimeInMilliseconds)
        {
            var time = new ClockTime(periodTimeInMilliseconds?.Milliseconds(), requestMetadata.TimeStampUtc);
            var cmd = new RegisterShotClockViolationCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, time, fieldGoalId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// A pure read. The team and relative position are passed in their DTO form.
        /// </summary>
        public bool IsNoReboundSituationAvailable(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId, GameActionRelativePositionDto position)
            => _matchAggregator.IsNoReboundSituationAvailable(fixtureId, teamId, position);

        /// <summary>
        /// Marks `masterActionNo` as having no rebound.
        /// </summary>
        public async System.Threading.Tasks.Task AssignNoRebound(RequestMetadata requestMetadata, string fixtureId, int masterActionNo)
        {
            await ExecuteCommand(new AssignNoReboundCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, masterActionNo));
        }

        /// <summary>
        /// Flags one action. The flag counts read in `FinishMatchEarly` and `CompleteMatch` come
        /// from the aggregator, not from here.
        /// </summary>
        public async System.Threading.Tasks.Task FlagGameAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            var cmd = new FlagGameActionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, gameActionId);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Pattern shared by all three signature methods: check the ruleset, read the signatures,
        /// map them, send.
        /// </summary>
        public async System.Threading.Tasks.Task SetPostGameSignatures(RequestMetadata requestMetadata, string fixtureId)
        {
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

            // Runs before any signature is read. A fixture whose ruleset disables post-game
            // signatures gets a failure and no command.
            if (!gameRuleset.Game.Configuration.ArePostGameSignaturesEnabled)
            {
                throw HubHelper.Failure(Resources.Error_post_game_signatures_are_not_enabled);
            }

            // Post-game signatures are read from the signature service at the time of the call.
            var gameSignatures = _gameSignatureService.GetPostGameSignatures(fixtureId);
            // Each entry keeps only the type and status. An empty list produces an empty array,
            // which is still sent.
            var signatures = gameSignatures.Select(x => new Signature
            {
                Type = x.Type.ToCommandSignatureType(),
                Status = CommandExtensions.ToCommandSignatureStatus(x.Signature.Status)
            }).ToArray();

            var cmd = new SetPostGameSignaturesCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                Signatures = signatures
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same flow as the post-game method, gated by `IsGameProtestEnabled`.
        /// </summary>
        public async System.Threading.Tasks.Task SetGameProtestSignatures(RequestMetadata requestMetadata, string fixtureId)
        {
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

            // Fails before reading signatures when the ruleset disables game protests.
            if (!gameRuleset.Game.Configuration.IsGameProtestEnabled)
            {
                throw HubHelper.Failure(Resources.Error_protest_game_signatures_are_not_enabled);
            }

            // Only signed protest signatures are requested here, unlike the pre- and post-game
            // methods.
            var gameSignatures = _gameSignatureService.GetSignedGameProtestSignatures(fixtureId);
            var signatures = gameSignatures.Select(x => new Signature
            {
                Type = x.Type.ToCommandSignatureType(),
                Status = CommandExtensions.ToCommandSignatureStatus(x.Signature.Status)
            }).ToArray();

            var cmd = new SetGameProtestSignaturesCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                Signatures = signatures
            };
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Same flow, gated by `ArePreGameSignaturesEnabled`.
        /// </summary>
        public async System.Threading.Tasks.Task SetPreGameSignatures(RequestMetadata requestMetadata, string fixtureId)
        {
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

            // Fails before reading signatures when pre-game signatures are disabled.
            if (!gameRuleset.Game.Configuration.ArePreGameSignaturesEnabled)
            {
                throw HubHelper.Failure(Resources.Error_pre_game_signatures_are_not_enabled);
            }

            // Mapped like the other signature lists. An empty result still sends the command.
            var gameSignatures = _gameSignatureService.GetPreGameSignatures(fixtureId);
            var signatures = gameSignatures.Select(x => new Signature
            {
                Type = x.Type.ToCommandSignatureType(),
                Status = CommandExtensions.ToCommandSignatureStatus(x.Signature.Status)
            }).ToArray();

            var cmd = new SetPreGameSignaturesCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                Signatures = signatures
            };

            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// The single exit for commands: every command-building method ends here, and any exception
        /// from `SendCommand` propagates to the hub caller.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteCommand(QuadeTra.LiveStats.DataContracts.Commands.Command cmd)
        {
            await _gameLifecycleManager.SendCommand(cmd);
        }
    }
}
