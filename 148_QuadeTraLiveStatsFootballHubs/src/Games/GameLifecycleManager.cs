/*
 * Creates, opens, closes and deletes football games and routes commands to whichever game is open.
 * Every create path stores a local game record, then calls InitializeGameInfrastructure, which
 * raises GameOpening, starts the command sender, sends a start command, bootstraps the event
 * stream subscribers and adds the fixture id to the opened list. Closing reverses that work, and
 * deleting also clears every per-fixture store. Public entry points take a single lock around the
 * opened list and the static ActiveFixtureId. Pre-match setup is fetched synchronously and blocks
 * on the client's task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.DataWarehouse;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Hubs.ExistingGames;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Printing;
using QuadeTra.LiveStats.Football.Hubs.Games.Training;
using QuadeTra.LiveStats.Football.Hubs.Instrumentation;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Licensing.Clients;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.Extensions.Options;
using Serilog.Context;
using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;
using ImageInfo = QuadeTra.LiveStats.Football.ReportingService.DataContracts.ImageInfo;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    /// <summary>
    /// The football game manager, and the program's general game lifecycle manager: deleting games,
    /// checking a stream key's game before it is opened.
    /// </summary>
    public sealed class GameLifecycleManager : GameLifecycleGeneralManager, IGameLifecycleManager
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameLifecycleManager>();

        /// <summary>
        /// Holds the Serilog global log context property pushed when a game opens.
        /// CloseGameInternal disposes it, which removes the FixtureId property from later log
        /// events.
        /// </summary>
        private IDisposable _fixtureDisposable;
        /// <summary>
        /// Fixture ids whose infrastructure has been started. Entries are added only by
        /// InitializeGameInfrastructure and removed only by CloseGameInternal, and every public
        /// caller holds _syncRoot while doing either.
        /// </summary>
        private readonly List<string> _openedGames;
        private readonly ILocalGameRepository _localGamesRepository;
        private readonly IEventStore _eventStore;
        private readonly IGameProvider _gameProvider;
        private readonly IPreMatchDataClient _preMatchDataClient;
        private readonly IEventStreamSubscriber[] _eventStreamSubscribers;
        private readonly ICommandSender _commandSender;
        private readonly ILiveStreamPublishStatusRepository _fixturePublishStatusRepository;
        private readonly IRemoteStorePublishStatusRepository _remoteStorePublishStatusRepository;
        private readonly IReportsSettingsRepository _printSettingsRepository;
        private readonly ExistingGamesHubBroadcaster _existingGamesHubBroadcaster;
        private readonly IPreMatchTestsRunner _preMatchTestsRunner;
        private readonly TrainingGameEventsGenerator _trainingGameEventsGenerator;
        private readonly IInVenueFeedClientManager _inVenueFeedClientManager;
        private readonly IInVenueFeedListener _inVenueFeedListener;
        private readonly DefaultPrintSettingsFactory _defaultPrintSettingsFactory;
        private readonly ILicenseImagesClient _licensingClient;
        private readonly IPublishStateHandler _publishStateHandler;
        private readonly IAggregateRepository<Fixture, string> _aggregateRepository;

        /// <summary>
        /// Guards _openedGames and the create, open, close and delete sequences so two of them
        /// cannot interleave.
        /// </summary>
        private readonly object _syncRoot = new();

        public GameLifecycleManager(ILocalGameRepository localGamesRepository, IEventStore eventStore, IGameProvider gameProvider, IPreMatchDataClient preMatchDataClient, IEnumerable<IEventStreamSubscriber> eventStreamSubscribers, ICommandSender commandSender, ILiveStreamPublishStatusRepository fixturePublishStatusRepository, IRemoteStorePublishStatusRepository remoteStorePublishStatusRepository, IReportsSettingsRepository printSettingsRepository, ExistingGamesHubBroadcaster existingGamesHubBroadcaster, IPreMatchTestsRunner preMatchTestsRunner, TrainingGameEventsGenerator trainingGameEventsGenerator, IInVenueFeedClientManager inVenueFeedClientManager, IInVenueFeedListener inVenueFeedListener, DefaultPrintSettingsFactory defaultPrintSettingsFactory, ILicenseImagesClient licensingClient, IPublishStateHandler publishStateHandler, IAggregateRepository<Fixture, string> aggregateRepository,
            Microsoft.Extensions.Logging.ILogger<GameLifecycleGeneralManager> logger, IOptions<GameLifecycleManagerSettings> options, IGameLifecycleDeleteService gameLifecycleDeleteService,
            IGameLifecycleStatusService gameLifecycleStatusService, IAuthenticationService authenticationService, IPrematchProvider prematchProvider)
            : base(logger, options, gameLifecycleDeleteService, gameLifecycleStatusService, authenticationService, localGamesRepository, prematchProvider)
        {
            _localGamesRepository = localGamesRepository;
            _eventStore = eventStore;
            _gameProvider = gameProvider;
            _preMatchDataClient = preMatchDataClient;
            // Materialised once, so a null or lazily evaluated sequence becomes a fixed array,
            // empty when null.
            _eventStreamSubscribers = eventStreamSubscribers?.ToArray() ?? Array.Empty<IEventStreamSubscriber>();
            _commandSender = commandSender;
            _fixturePublishStatusRepository = fixturePublishStatusRepository;
            _remoteStorePublishStatusRepository = remoteStorePublishStatusRepository;
            _printSettingsRepository = printSettingsRepository;
            _existingGamesHubBroadcaster = existingGamesHubBroadcaster;
            _preMatchTestsRunner = preMatchTestsRunner;
            _trainingGameEventsGenerator = trainingGameEventsGenerator;
            _inVenueFeedClientManager = inVenueFeedClientManager;
            _inVenueFeedListener = inVenueFeedListener;
            _defaultPrintSettingsFactory = defaultPrintSettingsFactory;
            _licensingClient = licensingClient;
            _publishStateHandler = publishStateHandler;
            _aggregateRepository = aggregateRepository;

            _openedGames = new List<string>();
        }

        /// <summary>
        /// Static, so every instance shares it. GetGame and CreateLeagueGame set it, and closing
        /// any game resets it to null.
        /// </summary>
        public static string ActiveFixtureId { get; private set; } = null;

        /// <summary>
        /// Raised before any infrastructure starts. An exception thrown by a handler aborts the
        /// open.
        /// </summary>
        public event EventHandler<string> GameOpening;

        public Game CreateNewGame()
        {
            lock (_syncRoot)
            {
                // The "B" format wraps the GUID in braces, for example
                // {0f8fad5b-d9cb-469f-a165-70867728950e}. The same value serves as both fixture id
                // and stream key.
                var fixtureId = Guid.NewGuid().ToString("B");
                var localGame = new LocalGame
                {
                    FixtureId = fixtureId,
                    StreamKey = fixtureId,
                    GameKind = LiveStats.Models.GameKind.Manual,
                    LastUpdatedAtUtc = DateTime.UtcNow
                };

                // The record is stored before infrastructure starts, so it already exists when the
                // start command is sent.
                _localGamesRepository.Store(localGame);

                InitializeGameInfrastructure(fixtureId);

                Instrument.IncrementCounter("ManualGameCreated", 1, InstrumentationHub.CreateFixtureIdContext(fixtureId));

                return GetGame(fixtureId);
            }
        }

        public Game CreateNewTrainingGame()
        {
            lock (_syncRoot)
            {
                var fixtureId = Guid.NewGuid().ToString("B");
                // The generated game is scheduled one hour after the current time.
                var gameStartsUtcTime = DateTimeOffset.Now.Add(60.Minutes());
                var localGame = _trainingGameEventsGenerator.GenerateLocalGame(fixtureId, gameStartsUtcTime);

                _localGamesRepository.Store(localGame);

                var gameEvents = _trainingGameEventsGenerator.GenerateGameEvents(fixtureId, gameStartsUtcTime);
                // Generated events are written before InitializeGameInfrastructure, so they are
                // already in the store when the subscribers are bootstrapped.
                _eventStore.Store(fixtureId, gameEvents);

                InitializeGameInfrastructure(fixtureId);

                Instrument.IncrementCounter("TrainingGameCreated", 1, InstrumentationHub.CreateFixtureIdContext(fixtureId));

                return GetGame(fixtureId);
            }
        }

        public Game CreateNewTrainingGame(string fixtureId)
        {
            lock (_syncRoot)
            {
                // The new game gets a fresh id and only copies the setup of the given pre-match
                // fixture, so the source fixture's own data is left alone.
                var newFixtureId = Guid.NewGuid().ToString("B");
                var gameSetup = GetPreGameDataFromPreMatch(fixtureId);
                // Null means the id does not match the live stream key format or no pre-match
                // client is configured. A fixture missing from the client throws inside
                // GetPreGameDataFromPreMatch instead.
                if (gameSetup == null)
                {
                    throw new InvalidOperationException("Failed to start game. FixtureId = " + fixtureId + ". Game is not found in Data Warehouse.");
                }

                var localGame = new LocalGame
                {
                    FixtureId = newFixtureId,
                    StreamKey = newFixtureId,
                    GameKind = LiveStats.Models.GameKind.Manual,
                    LastUpdatedAtUtc = DateTime.UtcNow
                };
                localGame.SetSetupData(gameSetup);
                _localGamesRepository.Store(localGame);

                InitializeGameInfrastructure(newFixtureId);

                // The counter is tagged with the source fixture id, not the new one.
                Instrument.IncrementCounter("PreMatchTrainingGameCreated", 1, InstrumentationHub.CreateFixtureIdContext(fixtureId));

                return GetGame(newFixtureId);
            }
        }

        public Game CreateNewOfficialAltavanTrainingGame()
        {
            lock (_syncRoot)
            {
                var newFixtureId = Guid.NewGuid().ToString("B");
                // The setup comes from a built-in generator rather than the pre-match client, so
                // no fixture id or network call is involved.
                var gameSetup = AltavanOfficialTrainingGameGenerator.GetPreMatch().Translate();
                if (gameSetup == null)
                {
                    throw new InvalidOperationException("Failed to start official ALTAVAN game. Something went wrong.");
                }

                var localGame = new LocalGame
                {
                    FixtureId = newFixtureId,
                    StreamKey = newFixtureId,
                    GameKind = LiveStats.Models.GameKind.Manual,
                    LastUpdatedAtUtc = DateTime.UtcNow
                };

                localGame.SetSetupData(gameSetup);
                _localGamesRepository.Store(localGame);

                InitializeGameInfrastructure(newFixtureId);

                Instrument.IncrementCounter("AltavanOfficialTrainingGameCreated");

                return GetGame(newFixtureId);
            }
        }

        public Game OpenExistingGame(string fixtureId)
        {
            lock (_syncRoot)
            {
                // Tests are reset on every open, including reopening a game that is already open.
                _preMatchTestsRunner.ResetTests(fixtureId);

                var localGame = _localGamesRepository.Get(fixtureId);
                // Without a local record, the game is created as a Remote kind from pre-match
                // data. StoreLocalGame stores it and also broadcasts the updated game list.
                if (localGame == null)
                {
                    var gameSetup = GetPreGameDataFromPreMatch(fixtureId);
                    if (gameSetup == null)
                    {
                        throw new InvalidOperationException("Failed to start game. FixtureId = " + fixtureId + ". Game is not found neither in local storage nor in Data Warehouse.");
                    }

                    localGame = new LocalGame
                    {
                        FixtureId = fixtureId,
                        StreamKey = fixtureId,
                        GameKind = LiveStats.Models.GameKind.Remote,
                        LastUpdatedAtUtc = DateTime.UtcNow
                    };

                    localGame.SetSetupData(gameSetup);

                    StoreLocalGame(localGame);

                    Instrument.IncrementCounter("PreMatchGameCreated", 1, InstrumentationHub.CreateFixtureIdContext(fixtureId));
                }

                // Skips initialisation if the game is already open. Opening the same id twice
                // therefore sends only one start command and adds the id to the list only once.
                if (!IsGameOpened(fixtureId))
                {
                    InitializeGameInfrastructure(fixtureId);
                }

                var game = GetGame(fixtureId);
                // Derived from the stored record's kind, so games created from pre-match data are
                // flagged for post-game edits.
                game.IsLoadedForPostGameEdits = localGame.IsRemoteKind();

                return game;
            }
        }

        private void StoreLocalGame(LocalGame localGame)
        {
            _localGamesRepository.Store(localGame);
            // After each store, the broadcaster receives the full translated list of stored games,
            // not just the changed one. A null broadcaster skips the notification.
            _existingGamesHubBroadcaster?.NotifyGamesUpdated(_localGamesRepository.GetAll().Select(ModelTranslator.Translate).ToArray());
        }

        public void CreateLeagueGame(LeagueGame leagueGame)
        {
            lock (_syncRoot)
            {
                _logger.Debug("Creating league game...");
                
                // The league game's stream key is used directly as the fixture id.
                var fixtureId = leagueGame.StreamKey;

                // Refuses if the id is either open or already stored, so a league game is never
                // created over existing data.
                if (IsGameOpened(fixtureId) || _localGamesRepository.Get(fixtureId) != null)
                {
                    throw new InvalidOperationException("Failed to create league game. FixtureId = " + fixtureId + ". Game is already started.");
                }

                var gameSetup = GetPreGameDataFromPreMatch(fixtureId);
                if (gameSetup == null)
                {
                    throw new InvalidOperationException("Failed to create game. FixtureId = " + fixtureId + ". Game is not found in Data Warehouse.");
                }

                // Print settings are stored before the local game. If the setup lookup succeeded
                // but image fetching throws, no local game is stored.
                var printSettings = CreateLeagueGamePrintSettings(leagueGame);
                _printSettingsRepository.Store(RepositoryTranslator.Translate(fixtureId, printSettings));

                var localGame = new LocalGame
                {
                    FixtureId = fixtureId,
                    StreamKey = fixtureId,
                    GameKind = LiveStats.Models.GameKind.Remote,
                    LastUpdatedAtUtc = DateTime.UtcNow
                };

                localGame.SetSetupData(gameSetup);

                // Unlike the other create paths, no infrastructure is initialised here, so the
                // game is not added to the opened list. It must be opened separately.
                StoreLocalGame(localGame);

                ActiveFixtureId = fixtureId;

                Instrument.IncrementCounter("LeagueGameCreated", 1, InstrumentationHub.CreateFixtureIdContext(fixtureId));
            }
        }

        private GameSetup GetPreGameDataFromPreMatch(string fixtureId)
        {
            // Only ids in the live stream key format are looked up. Manual GUID ids and a missing
            // client both fall through to return null.
            if (FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureId) && _preMatchDataClient != null)
            {
                // Blocks the calling thread, which holds _syncRoot, until the pre-match client
                // answers.
                var fixture = _preMatchDataClient.GetFixture(fixtureId).Result;

                if (fixture == null)
                {
                    throw new InvalidOperationException("Failed to start game. FixtureId = " + fixtureId + ". Game cannot be retrieved from Data Warehouse.");
                }

                var gsId = fixture.MatchInformation?.Match?.GsId;
                // A missing GS id is only logged; the fixture is still translated and returned.
                if (gsId == null)
                {
                    _logger.Info("Game " + fixtureId + " does not have GS Id in preMatch.");
                }

                return fixture.Translate();
            }

            return null;
        }

        public void CloseGame(string fixtureId)
        {
            lock (_syncRoot)
            {
                CloseGameInternal(fixtureId);
            }
        }

        private void CloseGameInternal(string fixtureId)
        {
            // Closing an unopened or already closed game logs a notice and does nothing else.
            if (!IsGameOpened(fixtureId))
            {
                _logger.Notice("Closing already closed game (fixture id : {0}).", fixtureId);
                return;
            }

            // The in-venue feed clients and listener are stopped before the stop command is sent,
            // so no feed input arrives while the game shuts down.
            _inVenueFeedClientManager.DisconnectAllClients();
            _inVenueFeedListener.StopListener();

            var stopGameCommand = new StopGameCommandDto { FixtureId = fixtureId, Id = Guid.NewGuid() };
            // Waits synchronously for the stop command. If this throws, the later steps do not
            // run, and the id stays in the opened list.
            _commandSender.SendAndWait(stopGameCommand).Result.EnsureSucceeded();

            _commandSender.Stop(fixtureId);

            _openedGames.Remove(fixtureId);

            _publishStateHandler.StopAllPublishes(fixtureId);

            // The ActiveFixtureId reset below applies whichever game was active, not only the one
            // being closed.
            _fixtureDisposable?.Dispose();

            // Resets the fixture aggregate repository as a whole.
            _aggregateRepository.Reset();

            ActiveFixtureId = null;
        }

        public void DeleteGame(string fixtureId)
        {
            lock (_syncRoot)
            {
                // An open game is closed first, so its command sender and publishes stop before
                // its stored data is removed.
                if (IsGameOpened(fixtureId))
                {
                    CloseGameInternal(fixtureId);
                }

                // Each per-fixture store is cleared for the id whether or not the game was ever
                // opened.
                _eventStore.Delete(fixtureId);
                _localGamesRepository.Delete(fixtureId);
                _fixturePublishStatusRepository.Delete(fixtureId);
                _remoteStorePublishStatusRepository.Delete(fixtureId);
                _printSettingsRepository.Delete(fixtureId);
            }
        }

        public List<string> GetOpenedGamesFixtureIds()
        {
            lock (_syncRoot)
            {
                // The lock covers only reading the field. The caller receives the manager's own
                // list, not a copy, so later opens and closes show through it.
                return _openedGames;
            }
        }

        public Game GetGame(string fixtureId)
        {
            // Not locked, and has a side effect: fetching any game makes its id the
            // ActiveFixtureId.
            var game = _gameProvider.GetGame(fixtureId);

            ActiveFixtureId = fixtureId;

            return game;
        }

        public async Task SendCommand(Command cmd)
        {
            // The lock covers only the opened check. C# does not allow await inside a lock, so the
            // send happens after the lock is released.
            lock (_syncRoot)
            {
                if (!IsGameOpened(cmd.FixtureId))
                {
                    _logger.Error("Cannot send command for game FixtureId = {0}. Game is not opened.", cmd.FixtureId);
                    throw new InvalidOperationException("Cannot send command for game FixtureId = " + cmd.FixtureId + ". Game is not opened.");
                }
            }

            var result = await _commandSender.SendAndWait(cmd);

            // The awaited result is checked by EnsureSucceeded, so a failure reaches the caller of
            // SendCommand.
            result.EnsureSucceeded();
        }

        public async Task SendCommand<TCommand>(string fixtureId, RequestMetadata requestMetadata, Action<TCommand> commandInitializer = null)
            where TCommand : FootballCommandBase, new()
        {
            // Each command gets a new id, while the correlation id and timestamp come from the
            // request metadata. The initializer runs afterwards, so it can set command-specific
            // fields or overwrite these.
            var command = new TCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = fixtureId,
                CorrelationId = requestMetadata.CorrelationId,
                TimeStampUtc = requestMetadata.TimeStampUtc
            };

            commandInitializer?.Invoke(command);

            await SendCommand(command);
        }

        private bool IsGameOpened(string fixtureId)
        {
            // Linear search over the opened list. Every caller except IsGameOpenedAsync holds
            // _syncRoot.
            return _openedGames.Contains(fixtureId);
        }

        /// <summary>
        /// Base-class hook answered from the same in-memory list, wrapped in a completed task.
        /// </summary>
        protected override Task<bool> IsGameOpenedAsync(GameLifecycleContext context, CancellationToken cancellationToken) =>
            Task.FromResult(IsGameOpened(context.FixtureId));

        public override Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken)
        {
            // Runs synchronously under the lock and returns an already completed task.
            CloseGame(context.FixtureId);
            return Task.CompletedTask;
        }

        private void InitializeGameInfrastructure(string fixtureId)
        {
            // Raised first, so a throwing handler stops the open before the command sender starts.
            RaiseGameOpeningSafe(fixtureId);

            _commandSender.Start(fixtureId);

            var startGameCommand = new StartGameCommandDto { FixtureId = fixtureId, Id = Guid.NewGuid() };

            // Blocks until the start command finishes. If it fails, the subscribers are not
            // bootstrapped and the id is not marked opened, although the command sender has
            // already been started.
            var startedGameResult = _commandSender.SendAndWait(startGameCommand).Result;
            startedGameResult.EnsureSucceeded();

            _eventStreamSubscribers.ForEach(s => s.Bootstrap(fixtureId));

            // The id is added only after the start command and all bootstraps succeed.
            _openedGames.Add(fixtureId);

            // Each open pushes a new property and replaces any previous handle held in this field.
            _fixtureDisposable = GlobalLogContext.PushProperty("FixtureId", fixtureId);
        }

        private void RaiseGameOpeningSafe(string fixtureId)
        {
            try
            {
                GameOpening?.Invoke(this, fixtureId);
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Error handling {0} event for fixture {1}", nameof(GameOpening), fixtureId);
                // The error is logged for diagnostics, then rethrown so the open fails.
                throw;
            }
        }

        private FixturePrintAndReportSettings CreateLeagueGamePrintSettings(LeagueGame leagueGame)
        {
            // Starts from the default settings. Each header or footer is replaced only when a URL
            // is given and an image is returned.
            var printSettings = _defaultPrintSettingsFactory.Create();

            // Both image fetches block in turn, while the caller holds _syncRoot.
            printSettings.ReportHeader = GetImageForReport(leagueGame.HeaderImageUrl, printSettings.ReportHeader).Result;
            printSettings.ReportFooter = GetImageForReport(leagueGame.FooterImageUrl, printSettings.ReportFooter).Result;

            return printSettings;
        }

        private async Task<ImageInfo> GetImageForReport(string imageUrl, ImageInfo defaultImage)
        {
            // A null or empty URL, and a null image from the licensing client, both leave the
            // default image in place.
            if (string.IsNullOrEmpty(imageUrl))
            {
                return defaultImage;
            }

            var image = await _licensingClient.GetImageAsync(imageUrl);

            if (image == null)
            {
                return defaultImage;
            }

            // Builds a data URI. For example, Format "png" and Base64 "abc" give
            // "data:image/png;base64,abc", and Format is kept alongside it.
            return new ImageInfo()
            {
                Base64 = "data:image/" + image.Format + ";base64," + image.Base64,
                Format = image.Format
            };
        }
    }
}
