/*
 * Opens, closes and deletes basketball games and routes statistician commands to the single game
 * that is currently open. Each public open path loads the stored local game, authenticates or
 * re-authenticates where needed, and then calls a shared private OpenGameAsync. That method resets
 * the aggregate repository, starts the command sender, sends a start command, bootstraps the event
 * stream subscribers and records the opened state, a static ActiveFixtureId and a FixtureId log
 * property. CloseGameAsync undoes these steps after a stop command succeeds. For games that have
 * not started, the setup view model is seeded once the game is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Authentication.Extensions;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Extensions;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Basketball.Prematch.Extensions;
using QuadeTra.LiveStats.Basketball.Prematch.Models;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.Hubs.Exceptions;
using QuadeTra.LiveStats.Hubs.Licensing.Extensions;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.ReportingStorage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Serilog.Context;

namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    /// <summary>
    /// Besides the base lifecycle work, the class exposes three events: GameOpening,
    /// InVenueFeedStopped and PreMatchTestsReset. Each is raised through a helper that logs a
    /// handler failure and rethrows it, so a failing handler aborts the operation that raised it.
    /// </summary>
    public sealed class GameManager : GameLifecycleGeneralManager, IGameLifecycleManager, IInVenueFeedStateService, IPreMatchTestsRunnerHandler
    {
        private readonly ICommandSender _commandSender;
        private readonly IAggregateRepository<Fixture, string> _aggregateRepository;
        private readonly IScoreboardInterfaceController<BasketballScoreboardModel> _scoreboardInterfaceController;
        /// <summary>
        /// Stored as an array so Rebootstrap can bootstrap every subscriber for a fixture.
        /// Rebootstrap runs both when a game opens and when its setup view model is seeded.
        /// </summary>
        private readonly IEventStreamSubscriber[] _eventStreamSubscribers;
        private readonly IPublishStateHandler _publishStateHandler;
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly IPrematchService _prematchService;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly GameSetupReadModelAggregator _gameSetupUiAggregator;
        private readonly GameSetupViewModelFactory _gameSetupViewModelFactory;
        private readonly IGameDataManager _gameDataManager;
        private readonly ISetupDataProvider _setupDataProvider;
        private readonly IPublishingFixtureIdHelper _publishingFixtureIdHelper;
        private readonly IReportsStorageService _reportsStorageService;
        private readonly IUserAuthenticationSession _userAuthenticationSession;

        /// <summary>
        /// Holds the handle returned by GlobalLogContext.PushProperty when a game opens.
        /// CloseGameAsync disposes it, which removes FixtureId from later log events.
        /// </summary>
        private IDisposable _fixtureDisposable;
        /// <summary>
        /// Null when no game is open. It holds one fixture at a time, and IsGameOpened,
        /// GameOpenedForEdits and SendCommand all compare against it.
        /// </summary>
        private OpenedGameState _currentOpenedGame;
        /// <summary>
        /// Recent command IDs used by SendCommand to reject duplicates; the constructor sets its
        /// capacity to 20.
        /// </summary>
        private readonly SlidingQueueCache<Guid> _recentlySentCommandIds;

        public event EventHandler<string> GameOpening;
        public event EventHandler<InVenueFeedStateEventArgs> InVenueFeedStopped;
        /// <summary>
        /// Static, so it is shared by every instance and readable without a GameManager reference.
        /// It is set only after a successful open and cleared on close.
        /// </summary>
        public static string ActiveFixtureId { get; private set; }
        public event EventHandler<PreMatchTestsEventArgs> PreMatchTestsReset;

        public GameManager(
            ILogger<GameManager> logger,
            IOptions<GameLifecycleManagerSettings> options,
            ILocalGameRepository localGameRepository,
            ICommandSender commandSender,
            IEnumerable<IEventStreamSubscriber> eventStreamSubscribers,
            IAggregateRepository<Fixture, string> aggregateRepository,
            IScoreboardInterfaceController<BasketballScoreboardModel> scoreboardInterfaceController,
            IPublishStateHandler publishStateHandler,
            IAuthenticationService authenticationService,
            IApplicationMetadata applicationMetadata,
            IPrematchService prematchService,
            IActiveLicenseProvider activeLicenseProvider,
            GameSetupReadModelAggregator gameSetupUiAggregator,
            GameSetupViewModelFactory gameSetupViewModelFactory,
            IGameDataManager gameDataManager,
            ISetupDataProvider setupDataProvider,
            IPublishingFixtureIdHelper publishingFixtureIdHelper,
            IReportsStorageService reportsStorageService,
            IUserAuthenticationSession userAuthenticationSession,
            IGameLifecycleDeleteService gameDeleteService,
            IGameLifecycleStatusService gameStatusService)
            : base(logger, options, gameDeleteService, gameStatusService, authenticationService,
                localGameRepository, prematchService)
        {
            // A null subscriber list becomes an empty array, so Rebootstrap then does nothing
            // instead of failing. ToArray enumerates the injected sequence only once.
            _eventStreamSubscribers = eventStreamSubscribers?.ToArray() ?? Array.Empty<IEventStreamSubscriber>();
            _commandSender = commandSender;
            _aggregateRepository = aggregateRepository;
            _scoreboardInterfaceController = scoreboardInterfaceController;
            _publishStateHandler = publishStateHandler;
            _applicationMetadata = applicationMetadata;
            _prematchService = prematchService;
            _activeLicenseProvider = activeLicenseProvider;
            _gameSetupUiAggregator = gameSetupUiAggregator;
            _gameSetupViewModelFactory = gameSetupViewModelFactory;
            _gameDataManager = gameDataManager;
            _setupDataProvider = setupDataProvider;
            _publishingFixtureIdHelper = publishingFixtureIdHelper;
            _reportsStorageService = reportsStorageService;
            _userAuthenticationSession = userAuthenticationSession;
            _recentlySentCommandIds = new SlidingQueueCache<Guid>(20);
        }

        protected override Task<bool> IsGameOpenedAsync(GameLifecycleContext context,
            CancellationToken cancellationToken)
        {
            // The answer comes only from in-memory state, so no async work is needed.
            return Task.FromResult(IsGameOpened(context.FixtureId));
        }

        public override async Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken)
        {
            var fixtureId = context.FixtureId;

            Logger.LogInformation("[{fixtureId}] Closing game.", fixtureId);

            // Closing a game that is not open only logs and returns, so repeated close calls are
            // harmless.
            if (!await IsGameOpenedAsync(context, cancellationToken))
            {
                Logger.LogInformation("[{fixtureId}] Closing already closed game.", fixtureId);

                return;
            }

            try
            {
                // The stop command gets a fresh ID. If the command fails, the exception is thrown
                // before any local teardown, so the game stays marked as opened.
                var stopGameCommand = new StopGameCommandDto { FixtureId = fixtureId, Id = Guid.NewGuid() };
                StopGameCommandDto command = stopGameCommand;
                var result = await _commandSender.SendAndWait(command);
                if (!result.WasSuccessful) throw new InvalidOperationException(result.ErrorMessage);

                // Pre-match test listeners are reset only after the stop command has been
                // acknowledged.
                RaisePreMatchTestsReset(fixtureId);

                // The sender is stopped for this fixture only after the stop command sent through
                // it has returned its result.
                _commandSender.Stop(fixtureId);

                DisconnectScoreboard();

                _publishStateHandler.StopAllPublishes(fixtureId);
                _reportsStorageService.CancelReportStoring(fixtureId, context.CorrelationId);

                AuthenticationService.RevokeFixtureTokens();

                // From here on IsGameOpened returns false and SendCommand rejects commands for
                // this fixture.
                _currentOpenedGame = null;
                ActiveFixtureId = null;

                _fixtureDisposable?.Dispose();
            }
            catch (Exception e)
            {
                // An exception from any step is logged and rethrown. The steps after the failing
                // one do not run, so the opened state may remain set.
                Logger.LogError(e, "[{fixtureId}] Error closing the game.", fixtureId);
                throw;
            }
        }

        public override async Task DeleteGameAsync(GameLifecycleContext context, CancellationToken cancellationToken)
        {
            // Test games are handled by the game data manager and are closed first if they are
            // open. All other games use the base delete logic.
            if (_gameDataManager.IsTestGame(context.FixtureId))
            {
                if (await IsGameOpenedAsync(context, cancellationToken))
                {
                    await CloseGameAsync(context, cancellationToken);
                }

                _gameDataManager.DeleteTestGame(context.FixtureId);
            }
            else
            {
                await base.DeleteGameAsync(context, cancellationToken);
            }
        }

        public async Task OpenGameAsync(string fixtureId, Guid correlationId, CancellationToken cancellationToken)
        {
            // A game that is already open returns at once, without re-authentication or another
            // start command.
            if (IsGameOpened(fixtureId)) return;

            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                Logger.LogError("[{fixtureId}] Error while finding local game.", fixtureId);
                throw new GameLifecycleException("Could not find local game.");
            }

            // Authentication is renewed for the stored stream key before the start command is
            // sent.
            await ReAuthenticateForRemoteGames(localGame, correlationId, cancellationToken);

            // This is the normal mode: it is neither the TV feed test mode nor post-game editing.
            await OpenGameAsync(fixtureId, false, false);

            InitNotStartedGame(localGame);
        }

        private async Task ReAuthenticateForRemoteGames(LocalGame localGame, Guid correlationId,
            CancellationToken cancellationToken)
        {
            if (localGame.GameKind == GameKind.Remote)
            {
                try
                {
                    await AuthenticationService.ReAuthenticate(localGame.StreamKey, correlationId, cancellationToken);
                }
                catch (UnsupportedAuthenticationOperation e)
                {
                    Logger.LogError(e, "[{fixtureId}] Re-Authentication not supported for provider.",
                        localGame.FixtureId);
                }
                catch (Exception e)
                {
                    Logger.LogError(e, "[{fixtureId}] Error while reauthenticating.", localGame.FixtureId);
                    throw;
                }
            }
        }

        public async Task OpenGameInTvFeedTestModeAsync(string fixtureId, Guid correlationId,
            CancellationToken cancellationToken)
        {
            if (IsGameOpened(fixtureId)) return;

            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                Logger.LogError("[{fixtureId}] Error while finding local game.", fixtureId);
                throw new GameLifecycleException("Could not find local game.");
            }

            // Empty SetupData means the setup was never downloaded. It is fetched with the game's
            // stream key, validated, stamped with the app version and stored before the game
            // opens.
            if (string.IsNullOrEmpty(localGame.SetupData))
            {
                Logger.LogInformation("[{fixtureId}] Local game does not exist, getting fixture from SE.", fixtureId);

                await AuthenticationService.Authenticate(localGame.StreamKey, correlationId, cancellationToken);
                var prematchData = await GetPrematchDataAsync(localGame.StreamKey,
                        correlationId.ToString(),
                        cancellationToken);
                prematchData.Validate();
                localGame.Update(prematchData.Setup, _applicationMetadata.VersionInfo.FullVersion);
                LocalGameRepository.Store(localGame);
            }

            await OpenGameAsync(fixtureId, true, false);

            InitNotStartedGame(localGame);
        }

        public async Task OpenGameForEditsAsync(string fixtureId, Guid correlationId,
            CancellationToken cancellationToken)
        {
            if (IsGameOpened(fixtureId)) return;

            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                Logger.LogError("[{fixtureId}] Error while finding local game.", fixtureId);
                throw new GameLifecycleException("Could not find local game.");
            }

            await ReAuthenticateForRemoteGames(localGame, correlationId, cancellationToken);

            // Passes the post-game edit flag, which GameOpenedForEdits reports later.
            // InitNotStartedGame is not called here, so the setup view model is not seeded.
            await OpenGameAsync(fixtureId, false, true);
        }

        public async Task<string> DownloadAndOpenNewGameAsync(string streamKey, Guid correlationId,
            CancellationToken cancellationToken)
        {
            Logger.LogInformation("[{fixtureId}] Getting setup by stream key.", streamKey);
            // The result may be null. IsGameOpened(null) returns false, so a missing game falls
            // through to the download path.
            var localGame = LocalGameRepository.Get(x => x.StreamKey == streamKey);
            if (IsGameOpened(localGame?.FixtureId))
            {
                Logger.LogInformation("[{fixtureId}] Game already opened.", streamKey);
                return localGame.FixtureId;
            }

            // Authentication runs whenever the game is not already open, even when a local game
            // exists. For Remote games, the public OpenGameAsync called below re-authenticates as
            // well.
            await AuthenticationService.Authenticate(streamKey, correlationId, cancellationToken);

            if (localGame == null)
            {
                Logger.LogInformation("[{fixtureId}] Local game id does not exist, getting fixture from Prematch.",
                    streamKey);
                var prematchData = await GetPrematchDataAsync(streamKey, correlationId.ToString(), cancellationToken);
                prematchData.Validate();
                localGame = prematchData.Setup.ToLocalGame(prematchData.FixtureId, streamKey,
                    _applicationMetadata.VersionInfo.FullVersion, GameKind.Remote);
                // The statistician identity is stored only when the option is enabled and the
                // session can provide a user ID.
                if (Options.Value.IsStatisticianIdentityPersisted &&
                    _userAuthenticationSession.TryGetUserId(out var userId))
                {
                    localGame.SetStatisticianIdentity(userId, AuthenticationType.UserAuth);
                }

                LocalGameRepository.Store(localGame);
            }

            // Calls the public overload, which reads the stored game again by fixture ID before
            // opening.
            await OpenGameAsync(localGame.FixtureId, correlationId, cancellationToken);
            InitNotStartedGame(localGame);

            return localGame.FixtureId;
        }

        public async Task<string> CreateNewTrainingGame(string gameName, Guid correlationId,
            CancellationToken cancellationToken)
        {
            // Training data comes from the prematch service by game name. Its fixture ID is also
            // used as the stream key, and GameKind.Manual means the later open skips
            // re-authentication.
            var prematchData = _prematchService.GetTrainingData(gameName);
            var fixtureId = prematchData.FixtureId;

            Logger.LogInformation("[{fixtureId}] Creating training game setup by stream key and name {name}.",
                fixtureId, gameName);
            var localGame = prematchData.Setup.ToLocalGame(fixtureId, fixtureId,
                _applicationMetadata.VersionInfo.FullVersion, GameKind.Manual);
            LocalGameRepository.Store(localGame);

            await OpenGameAsync(localGame.FixtureId, correlationId, cancellationToken);
            InitNotStartedGame(localGame);

            return localGame.FixtureId;
        }

        private async Task OpenGameAsync(string fixtureId, bool isTvFeedTestMode, bool isPostGameEdit)
        {
            try
            {
                Logger.LogInformation("[{fixtureId}] Opening game. Is TV Feed mode: {isTvFeedTestMode}.", fixtureId,
                    isTvFeedTestMode);

                // Listeners are notified before any state changes. A handler exception is rethrown
                // and caught below, which aborts the open.
                RaiseGameOpeningSafe(fixtureId);

                InfrastructureCommandDto startGameCommand;
                // TV feed test mode sends StartGameInTestModeCommandDto; otherwise
                // StartGameCommandDto is sent. Each gets a fresh ID.
                if (isTvFeedTestMode)
                {
                    var idWhenInTestMode = Guid.NewGuid();
                    startGameCommand = new StartGameInTestModeCommandDto
                        { FixtureId = fixtureId, Id = idWhenInTestMode };
                }
                else
                {
                    var id = Guid.NewGuid();
                    startGameCommand = new StartGameCommandDto { FixtureId = fixtureId, Id = id };
                }

                // The aggregate repository is cleared, the sender is started and the publishing
                // fixture ID is set before the start command goes out through that sender.
                _aggregateRepository.Reset();
                _commandSender.Start(fixtureId);
                _publishingFixtureIdHelper.SetPublishingFixtureId(fixtureId);
                var result = await _commandSender.SendAndWait(startGameCommand);
                if (!result.WasSuccessful) throw new InvalidOperationException(result.ErrorMessage);
                // Subscribers are bootstrapped only after the start command has succeeded.
                Rebootstrap(fixtureId);

                // The opened state is recorded only after all earlier steps succeed. If any of
                // them throws, IsGameOpened stays false for this fixture.
                _currentOpenedGame = new OpenedGameState { FixtureId = fixtureId, OpenedForPostGameEdits = isPostGameEdit };
                ActiveFixtureId = fixtureId;
                // Adds FixtureId to every later Serilog event. The handle is kept so
                // CloseGameAsync can remove the property.
                _fixtureDisposable = GlobalLogContext.PushProperty("FixtureId", ActiveFixtureId);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "[{fixtureId}] Error opening the game.", fixtureId);
                throw;
            }
        }

        public async Task<GameExistsResultViewModel> CheckGameExists(string streamKey, Guid correlationId,
            CancellationToken cancellationToken)
        {
            // The result is returned in whatever state it has reached. Any exception, including a
            // validation failure, returns it unchanged instead of throwing.
            var result = new GameExistsResultViewModel();
            try
            {
                var localGame = LocalGameRepository.Get(x => x.StreamKey == streamKey);
                // A stored game is answered without a network call. It counts as existing in the
                // stats engine when its SetupData is non-empty.
                if (localGame != null)
                {
                    result.IsArchived = localGame.IsArchived;
                    result.GameExistsInStatsEngine = !string.IsNullOrEmpty(localGame.SetupData);
                    return result;
                }

                await AuthenticationService.Authenticate(streamKey, correlationId, cancellationToken);

                var prematchData = await GetPrematchDataAsync(streamKey, correlationId.ToString(), cancellationToken);

                // Empty prematch data returns before GameExistsInStatsEngine is set to true.
                if (prematchData.IsEmpty())
                    return result;

                prematchData.Validate();
                result.GameExistsInStatsEngine = true;

                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        public void Rebootstrap(string fixtureId)
        {
            // Each subscriber is bootstrapped with the same fixture ID.
            _eventStreamSubscribers.ForEach(s => s.Bootstrap(fixtureId));
        }

        public async Task SendCommand(Command cmd)
        {
            // Rejects commands whose fixture is not the one recorded as open.
            if (_currentOpenedGame?.FixtureId != cmd.FixtureId)
                throw new InvalidOperationException("Cannot send command for game FixtureId = " + cmd.FixtureId +
                                                    ". Game is not opened.");

            // The ID is recorded before sending. A command whose ID is still in the recent set,
            // including a retry of a failed command that reuses its ID, is logged and rejected
            // with an exception.
            if (!_recentlySentCommandIds.Add(cmd.Id))
            {
                Logger.LogWarning("[{fixtureId}] Duplicate command ignored: ID {1id}, Correlation ID {correlationId}.",
                    cmd.FixtureId, cmd.Id, cmd.CorrelationId);
                throw new InvalidOperationException("The duplicate command was ignored.");
            }

            var result = await _commandSender.SendAndWait(cmd);
            result.EnsureSucceeded();
        }
        
        public bool GameOpenedForEdits(string fixtureId)
        {
            // True only when this fixture is the open game and it was opened through
            // OpenGameForEditsAsync.
            return _currentOpenedGame?.FixtureId == fixtureId && _currentOpenedGame.OpenedForPostGameEdits;
        }

        public async Task<PrematchData> GetPrematchDataAsync(string fixtureId, Guid correlationId,
            CancellationToken cancellationToken)
        {
            var localGame = LocalGameRepository.Get(fixtureId);
            if (localGame == null)
            {
                Logger.LogError("[{fixtureId}] Failed to find local game.", fixtureId);
                throw new GameLifecycleException("Could not find local game.");
            }

            // Looks up the stream key from the stored game and then delegates to the private
            // overload, which takes the correlation ID as a string.
            return await GetPrematchDataAsync(localGame.StreamKey, correlationId.ToString(), cancellationToken)
                .ConfigureAwait(false);
        }

        private async Task<PrematchData> GetPrematchDataAsync(string streamKey, string correlationId,
            CancellationToken cancellationToken)
        {
            try
            {
                // Every failure, including cancellation, is logged with the original exception and
                // replaced by a GameLifecycleException. Callers therefore see a single exception
                // type.
                var prematchData = await _prematchService.GetDataAsync(streamKey, correlationId, cancellationToken);

                return prematchData;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "[{streamKey}] Failed to get prematch.", streamKey);
                throw new GameLifecycleException("Could not get prematch data.");
            }
        }

        public void StopInVenueFeed()
        {
            // Only raises the event; listeners carry out the actual stop.
            RaiseInVenueFeedStopped();
        }

        private void DisconnectScoreboard()
        {
            // The scoreboard controller is optional. Disconnect is called only when the controller
            // is not already disconnected.
            if (_scoreboardInterfaceController == null) return;

            if (_scoreboardInterfaceController.ConnectionStatus != ConnectionStatus.Disconnected)
                _scoreboardInterfaceController.Disconnect(DisconnectingReason.Disposed);
        }

        private void InitNotStartedGame(LocalGame localGame)
        {
            // Seeding happens only when setup data exists and the game is still NotStarted or in
            // Setup. Started or finished games keep their current state.
            if (string.IsNullOrEmpty(localGame.SetupData) || localGame.GameState is not (GameState.NotStarted or GameState.Setup)) return;

            var gameSetup = _setupDataProvider.Get(localGame);
            // The provider may return no setup, in which case nothing is seeded.
            if (gameSetup?.Setup == null) return;

            Logger.LogInformation(
                "[{fixtureId}] Local game id exists locally but is not started, parsing game setup and setting as initial to UI aggregator.",
                localGame.FixtureId);

            GameSetupViewModel viewModel = _gameSetupViewModelFactory.CreateFromPreMatchApiFixture(localGame.FixtureId, gameSetup);
            // The fixture ID is set after the factory call. The original fixture ID and the active
            // license details are added from their own services.
            viewModel.FixtureId = localGame.FixtureId;
            viewModel.OriginalFixtureId = _gameDataManager.GetOriginalFixtureId(localGame.FixtureId);
            viewModel.LicenseDetails = _activeLicenseProvider.GetActiveLicense().ToHubModel();

            // The same view model instance is passed as the original and as the reset state for
            // the fixture.
            _gameSetupUiAggregator.SetOriginalViewModel(localGame.FixtureId, viewModel);

            _gameSetupUiAggregator.ResetViewModel(localGame.FixtureId, viewModel);
            // Subscribers are bootstrapped again after the view model is set, so on these open
            // paths they are bootstrapped twice.
            Rebootstrap(localGame.FixtureId);
        }

        public bool IsGameOpened(string fixtureId)
        {
            // The null check keeps a null fixtureId from matching when no game is open.
            return _currentOpenedGame?.FixtureId != null && _currentOpenedGame?.FixtureId == fixtureId;
        }
        
        private void RaiseGameOpeningSafe(string fixtureId)
        {
            try
            {
                GameOpening?.Invoke(this, fixtureId);
            }
            catch (Exception e)
            {
                // The failure is logged as a warning and rethrown, so the caller's open fails.
                Logger.LogWarning(e, "[{0}] Error handling {eventName} event for fixture.", fixtureId, nameof(GameOpening));
                throw;
            }
        }

        private void RaiseInVenueFeedStopped()
        {
            try
            {
                // Listener exceptions are logged and rethrown to StopInVenueFeed's caller.
                InVenueFeedStopped?.Invoke(this, new InVenueFeedStateEventArgs());
            }
            catch (Exception e)
            {
                Logger.LogWarning(e, "Error invoking {eventName} event.", nameof(InVenueFeedStopped));
                throw;
            }
        }

        private void RaisePreMatchTestsReset(string fixtureId)
        {
            try
            {
                // Runs inside CloseGameAsync's try block, so a listener failure rethrown here
                // stops the rest of the teardown.
                PreMatchTestsReset?.Invoke(this, new PreMatchTestsEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.LogWarning(e, "Error invoking {eventName} event.", nameof(PreMatchTestsReset));
                throw;
            }
        }
    }
}
