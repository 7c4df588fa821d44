/*
 * Creates, opens, closes and deletes volleyball scoresheet games, keeping track of which fixtures
 * are open. Each creation path first builds a LocalGame record: a bare manual game, a generated
 * training game, or one filled from prematch data fetched by stream key. It stores the record,
 * notifies the existing-games list and then goes through OpenGame. Opening sets the static
 * ruleset, raises GameOpening, starts the command sender, sends a start command and bootstraps
 * event stream subscribers before the fixture is recorded in the locked open-games list. Commands
 * sent later are refused unless their fixture is in that list, and closing undoes the opening
 * steps before removing the fixture.
 */
using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using QuadeTra.eScoresheet.Volleyball.Domain.Events;
    using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
    using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
    using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
    using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
    using QuadeTra.eScoresheet.Volleyball.LocalStorage;
    using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
    using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
    using QuadeTra.eScoresheet.Volleyball.Prematch;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Exceptions;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
    using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
    using QuadeTra.LiveStats.Aggregation.V2;
    using QuadeTra.LiveStats.Api.Exceptions;
    using QuadeTra.LiveStats.Authentication;
    using QuadeTra.LiveStats.Authentication.Exceptions;
    using QuadeTra.LiveStats.Connection;
    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.DataContracts.Commands;
    using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
    using QuadeTra.LiveStats.Domain;
    using QuadeTra.LiveStats.Hubs;
    using QuadeTra.LiveStats.Infrastructure.Commanding;
    using QuadeTra.LiveStats.LocalStorage.LocalGames;
    using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
    using QuadeTra.LiveStats.LocalStorage.Streaming;
    using QuadeTra.LiveStats.Models;
    using QuadeTra.LiveStats.PreMatchTests;
    using QuadeTra.LiveStats.ReportingStorage;

    using Microsoft.Extensions.Logging;

    using Serilog.Context;
    using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;

    /// <summary>
    /// Also implements IPreMatchTestsRunnerHandler, whose PreMatchTestsReset event is raised as the
    /// first step of closing a game.
    /// </summary>
    public class GameLifecycleManager : IGameLifecycleManager, IPreMatchTestsRunnerHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance. It holds the fixture most recently opened and
        /// is set back to null when any game closes.
        /// </summary>
        public static string ActiveFixtureId { get; private set; }

        /// <summary>
        /// Handle from pushing FixtureId onto the Serilog global log context when a game opens;
        /// disposing it on close removes that property.
        /// </summary>
        private IDisposable _fixtureDisposable;

        private readonly ILogger<GameLifecycleManager> _logger;
        private readonly ICommandSender _commandSender;
        private readonly IEventStore _eventStore;
        private readonly IEventStreamSubscriber[] _eventStreamSubscribers;
        private readonly IExistingGamesNotifier _existingGamesNotifier;
        private readonly IGameActionService _gameActionService;
        private readonly IGameChangesNotifier _gameChangesNotifier;
        private readonly IGameViewModelProvider _gameProvider;
        private readonly ILiveStreamPublishStatusRepository _liveStreamPublishStatusRepository;
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IReportsSettingsRepository _reportsSettingsRepository;
        private readonly IRemoteStorePublishStatusRepository _remoteStorePublishStatusRepository;
        private readonly IReportStorePublishStatusRepository _reportStorePublishStatusRepository;
        /// <summary>
        /// Fixture ids of the games currently open; every read and write locks on the list itself,
        /// and IsGameOpened is the check used before opening, closing and sending commands.
        /// </summary>
        private readonly List<string> _openGames;
        private readonly IPrematchService _preMatchService;
        private readonly LeagueRulesetProvider _rulesetProvider;
        private readonly TrainingGameGenerator _trainingGameGenerator;
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly IPublishStateHandler _publishStateHandler;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISetupDataProvider _setupDataProvider;
        private readonly IReportsStorageService _reportsStorageService;

        /// <summary>
        /// Raised while a game is closing, before the stop command is sent.
        /// </summary>
        public event EventHandler<PreMatchTestsEventArgs>? PreMatchTestsReset;
        /// <summary>
        /// Raised with the fixture id while a game is opening, after the action service is
        /// initialized and before the command sender starts.
        /// </summary>
        public event EventHandler<string>? GameOpening;

        public GameLifecycleManager(
            ILogger<GameLifecycleManager> logger,
            ICommandSender commandSender,
            IEventStore eventStore,
            IEnumerable<IEventStreamSubscriber>? eventStreamSubscribers,
            IGameChangesNotifier gameChangesNotifier,
            IExistingGamesNotifier existingGamesNotifier,
            IGameViewModelProvider gameProvider,
            ILocalGameRepository localGameRepository,
            ILiveStreamPublishStatusRepository liveStreamPublishStatusRepository,
            IReportsSettingsRepository reportsSettingsRepository,
            IRemoteStorePublishStatusRepository remoteStorePublishStatusRepository,
            IReportStorePublishStatusRepository reportStorePublishStatusRepository,
            IPrematchService preMatchService,
            TrainingGameGenerator trainingGameGenerator, 
            LeagueRulesetProvider rulesetProvider, 
            IGameActionService gameActionService, 
            IApplicationMetadata applicationMetadata, 
            IPublishStateHandler publishStateHandler,
            IAuthenticationService authenticationService, 
            ISetupDataProvider setupDataProvider,
            IReportsStorageService reportsStorageService)
        {
            _logger = logger;
            _commandSender = commandSender;
            _eventStore = eventStore;
            // A null subscriber sequence becomes an empty array, so the bootstrap loop in
            // InitializeGameInfrastructure never needs a null check; the sequence is enumerated
            // only once, here.
            _eventStreamSubscribers = eventStreamSubscribers?.ToArray() ?? Array.Empty<IEventStreamSubscriber>();
            _gameChangesNotifier = gameChangesNotifier;
            _existingGamesNotifier = existingGamesNotifier;
            _gameProvider = gameProvider;
            _localGameRepository = localGameRepository;
            _openGames = new List<string>();
            _liveStreamPublishStatusRepository = liveStreamPublishStatusRepository;
            _remoteStorePublishStatusRepository = remoteStorePublishStatusRepository;
            _reportStorePublishStatusRepository = reportStorePublishStatusRepository;
            _reportsSettingsRepository = reportsSettingsRepository;
            _preMatchService = preMatchService;
            _trainingGameGenerator = trainingGameGenerator;
            _rulesetProvider = rulesetProvider;
            _gameActionService = gameActionService;
            _applicationMetadata = applicationMetadata;
            _publishStateHandler = publishStateHandler;
            _authenticationService = authenticationService;
            _setupDataProvider = setupDataProvider;
            _reportsStorageService = reportsStorageService;
        }

        /// <summary>
        /// Returns the fixtureId it was given; the stored manual game holds only its discipline
        /// until setup data is added later.
        /// </summary>
        public async Task<string> CreateNewGame(Guid correlationId, string fixtureId, VolleyballDiscipline discipline, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Creating new manual game...");
            var localGame = StoreManualGame(fixtureId, discipline);
            await OpenGame(localGame, correlationId, cancellationToken);
            return fixtureId;
        }

        /// <summary>
        /// Opening replays the training events that StoreTrainingGame has already written to the
        /// event store for this fixture.
        /// </summary>
        public async Task CreateNewTrainingGame(string fixtureId, Guid correlationId, VolleyballDiscipline discipline, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Creating new training game...");
            var trainingGame = StoreTrainingGame(fixtureId, discipline);
            await OpenGame(trainingGame, correlationId, cancellationToken);
        }

        /// <summary>
        /// The fixtureId argument is used as the stream key to authenticate and fetch prematch
        /// data, while manualGameFixtureId becomes both the fixture id and the stream key of the
        /// stored game.
        /// </summary>
        public async Task CreateTrainingGameFromMatchKey(string fixtureId, string manualGameFixtureId, Guid correlationId, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Creating new training game from game key...");
            var trainingGame = await GetAndStoreStoreTrainingGameFromMatchKey(fixtureId, manualGameFixtureId, correlationId, cancellationToken);
            await OpenGame(trainingGame, correlationId, cancellationToken);
        }

        public async Task OpenExistingGameWithFixtureId(string fixtureId, Guid correlationId, CancellationToken cancellationToken)
        {
            try
            {
                // The fixture id is matched case-insensitively; when no game matches, the
                // not-found GameLifecycleException passes straight through the filtered catch
                // below.
                var localGame = _localGameRepository.Get(g => string.Equals(g.FixtureId, fixtureId, StringComparison.InvariantCultureIgnoreCase)) 
                                ?? throw new GameLifecycleException(UiResources.CouldNotFindTheGame);
            
                await OpenGame(localGame, correlationId, cancellationToken);
            }
            catch (StreamKeyAuthenticationException)
            {
                throw new GameLifecycleException(UiResources.CouldNotFindTheGame);
            }
            catch (Exception ex) when (ex is not GameLifecycleException)
            {
                _logger.LogError(ex, "[{fixtureId}] Error while opening the game.", fixtureId);
                throw new GameLifecycleException(UiResources.Couldn_t_open_the_game);
            }
        }

        public async Task OpenExistingGameWithStreamKey(string streamKey, Guid correlationId, CancellationToken cancellationToken)
        {
            try
            {
                // The stream key is matched case-insensitively. A key with no stored game is
                // authenticated first, and its prematch data is then fetched and stored as a new
                // Remote game.
                var localGame = _localGameRepository.Get(g => string.Equals(g.StreamKey, streamKey, StringComparison.InvariantCultureIgnoreCase));
                if (localGame is null)
                {
                    await _authenticationService.Authenticate(streamKey, correlationId, cancellationToken);
                    localGame = await GetAndStorePrematchData(streamKey, correlationId, cancellationToken);
                }
                
                await OpenGame(localGame, correlationId, cancellationToken);
            }
            catch (StreamKeyAuthenticationException)
            {
                throw new GameLifecycleException(UiResources.CouldNotFindTheGame);
            }
            catch (Exception ex) when (ex is not GameLifecycleException)
            {
                _logger.LogError(ex, "Error while opening the game with stream key.");
                throw new GameLifecycleException(UiResources.Couldn_t_open_the_game);
            }
        }

        private async Task OpenGame(LocalGame localGame, Guid correlationId, CancellationToken cancellationToken)
        {
            var fixtureId = localGame.FixtureId;
            // Opening an already open fixture only sends a new notification with the current view
            // model; it skips re-authentication and sends no second start command.
            if (IsGameOpened(fixtureId))
            {
                _gameChangesNotifier.NotifyGameOpened(correlationId, _gameProvider.GetGame(localGame.FixtureId));
                return;
            }

            // Only Remote games re-authenticate with their stored stream key; Manual and training
            // games skip this step.
            if (localGame.GameKind == GameKind.Remote)
            {
                await _authenticationService.ReAuthenticate(localGame.StreamKey, correlationId, cancellationToken);
            }
                
            // The discipline in the stored setup data picks the ruleset used for this game.
            var gameSetup = _setupDataProvider.Get(localGame);

            // If any step of the initialization throws, no opened notification is sent and the
            // fixture stays out of _openGames.
            InitializeGameInfrastructure(fixtureId, gameSetup.Discipline.TranslateDiscipline());

            _gameChangesNotifier.NotifyGameOpened(correlationId, _gameProvider.GetGame(localGame.FixtureId));
        }

        private async Task<LocalGame> GetAndStorePrematchData(string streamKey, Guid correlationId, CancellationToken cancellationToken)
        {
            var prematchData = await GetPrematchData(streamKey, correlationId, cancellationToken);

            // The null-conditional chains below give null fields when parts of the prematch setup
            // are missing, instead of throwing.
            var gameSportData = new GameData
            {
                Court = prematchData.Setup?.Venue?.Court
            };

            // FixtureId comes from the prematch data while StreamKey keeps the key the user
            // entered, so later lookups by either value find this record.
            var localGame = new LocalGame
            {
                FixtureId = prematchData.FixtureId,
                StreamKey = streamKey,
                GameKind = GameKind.Remote,
                LastUpdatedAtUtc = DateTime.UtcNow,
                ApplicationVersion = _applicationMetadata.VersionInfo.FullVersion,
                CompetitionName = prematchData.Setup?.Competition?.Name?.Local,
                ScheduledDate = prematchData.Setup?.Match?.ScheduledTimeUtc,
                TeamOneName = prematchData.Setup?.TeamOne?.Name?.Local,
                TeamTwoName = prematchData.Setup?.TeamTwo?.Name?.Local,
                GameState = QuadeTra.LiveStats.Models.GameState.NotStarted,
                SetupDataVersion = "v2"
            };
            localGame.SetSetupData(prematchData.Setup);
            localGame.SetSportData(gameSportData);

            // The record is stored before the notification, so listeners that read the repository
            // already find the new game.
            _localGameRepository.Store(localGame);
            _existingGamesNotifier.NotifyGamesUpdated();
            
            return localGame;
        }

        private void InitializeGameInfrastructure(string fixtureId, VolleyballDiscipline discipline)
        {
            // The ruleset is set on the static GameRuleset before the GameOpening handlers run and
            // before the start command is sent.
            SetRuleset(discipline);
            
            // An exception here is rethrown, so opening stops before the command sender is
            // started.
            RaiseGameOpeningSafe(fixtureId);
            
            // The sender is started for the fixture before the start command is sent through it.
            _commandSender.Start(fixtureId);
            
            var command = new StartGameCommandDto
            {
                Id = Guid.NewGuid(),
                FixtureId = fixtureId
            };
            // .Result blocks the calling thread until the command finishes. If EnsureSucceeded
            // throws, the subscribers are not bootstrapped and the fixture is never recorded as
            // open.
            _commandSender.SendAndWait(command).Result.EnsureSucceeded();

            // Each subscriber is bootstrapped in array order, only after the start command has
            // succeeded.
            _eventStreamSubscribers.ForEach(s => s.Bootstrap(fixtureId));

            // The fixture is added, made active and pushed as a log property in one locked step,
            // after every earlier step has succeeded.
            lock (_openGames)
            {
                _openGames.Add(fixtureId);
                ActiveFixtureId = fixtureId;
                _fixtureDisposable = GlobalLogContext.PushProperty("FixtureId", ActiveFixtureId);
            }
        }

        private void SetRuleset(VolleyballDiscipline discipline)
        {
            // The UI discipline is translated to the domain enum; League and Ruleset are static
            // and shared by all games.
            var domainDiscipline = discipline.Translate<Domain.Shared.Common.Ruleset.VolleyballDiscipline>();
            GameRuleset.League = _rulesetProvider.LeagueRuleset.League;
            GameRuleset.Ruleset = _rulesetProvider.LeagueRuleset.GetRuleset(domainDiscipline);
        }

        private void RaiseGameOpeningSafe(string fixtureId)
        {
            try
            {
                // The action service is initialized for the fixture before any GameOpening
                // subscriber runs. A failure in either is logged as a warning and rethrown, which
                // makes the open fail.
                _gameActionService.Initialize(fixtureId);
                GameOpening?.Invoke(this, fixtureId);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Error handling {0} event for fixture {1}", nameof(this.GameOpening), fixtureId);
                throw;
            }
        }

        /// <summary>
        /// The correlation id is passed as a string. A PrematchException keeps its own message for
        /// the caller, and any other failure is logged and replaced by a fixed message.
        /// </summary>
        public async Task<Prematch.Models.PrematchData> GetPrematchData(string streamKey, Guid correlationId, CancellationToken cancellationToken)
        {
            try
            {
                return await _preMatchService.GetDataAsync(streamKey, correlationId.ToString(), cancellationToken);
            }
            catch (PrematchException ex)
            {
                throw new GameLifecycleException(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to get prematch.");
                throw new GameLifecycleException("Could not get the prematch data.");
            }
        }

        /// <summary>
        /// DeleteGame calls CloseGameInternal directly, but only after its own open check.
        /// </summary>
        public void CloseGame(string fixtureId, Guid correlationId)
        {
            CloseGameInternal(fixtureId, correlationId);
        }

        private void CloseGameInternal(string fixtureId, Guid correlationId)
        {
            // Closing a game that is not open only logs, so calling close twice does nothing more.
            if (!IsGameOpened(fixtureId))
            {
                _logger.LogInformation("[{fixtureId}] Closing already closed game.", fixtureId);
                return;
            }

            _logger.LogInformation("[{fixtureId}] Closing game...", fixtureId);

            // The reset runs first, while the game is still open; a handler exception propagates
            // and stops the close, leaving the fixture in _openGames.
            RaisePreMatchTestsReset(fixtureId);

            var command = new StopGameCommandDto
            {
                Id = Guid.NewGuid(),
                FixtureId = fixtureId
            };
            // The stop command goes out and is waited for while the sender is still started; a
            // failure throws here and the fixture stays recorded as open.
            _commandSender.SendAndWait(command).Result.EnsureSucceeded();

            _commandSender.Stop(fixtureId);

            // Publishing is stopped and report storing cancelled after the sender has stopped;
            // Revoke takes no fixture id.
            _publishStateHandler.StopAllPublishes(fixtureId);

            _reportsStorageService.CancelReportStoring(fixtureId, correlationId);

            _authenticationService.Revoke();

            // Removal comes last. ActiveFixtureId is cleared whichever fixture closes, and
            // disposing the handle removes FixtureId from the global log context.
            lock (_openGames)
            {
                _openGames.Remove(fixtureId);
                ActiveFixtureId = null;
                _fixtureDisposable?.Dispose();
            }
        }

        /// <summary>
        /// Locks on the same list that the open and close paths change, so the check never reads
        /// the list while it is being modified.
        /// </summary>
        private bool IsGameOpened(string fixtureId)
        {
            lock (_openGames)
            {
                return _openGames.Contains(fixtureId);
            }
        }

        /// <exception cref="InvalidOperationException">If the game with <paramref name="fixtureId"/> is not opened.</exception>
        public Task SendCommand<TCommand>(string fixtureId, RequestMetadata requestMetadata, Action<TCommand>? commandInitializer = null) where TCommand : Command, new()
        {
            // The initializer runs after these three properties are set, so it can fill in
            // command-specific fields and can also overwrite these.
            var command = new TCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = fixtureId,
                CorrelationId = requestMetadata.CorrelationId
            };

            commandInitializer?.Invoke(command);

            return SendCommand(command);
        }

        /// <exception cref="InvalidOperationException">If the game with <paramref name="cmd"/>'s fixture ID is not opened.</exception>
        private async Task SendCommand(Command cmd)
        {
            // A null command throws here, before the open check.
            Guard.ArgumentNotNull(cmd, nameof(cmd));

            // Commands for a fixture that is not open are logged and refused with
            // InvalidOperationException instead of being sent.
            if (!IsGameOpened(cmd.FixtureId))
            {
                _logger.LogError("[{fixtureId}] Cannot send command. Game is not open.", cmd.FixtureId);
                throw new InvalidOperationException("Cannot send command for game FixtureId = " + cmd.FixtureId + ". Game is not open.");
            }
            
            (await _commandSender.SendAndWait(cmd)).EnsureSucceeded();
        }

        private LocalGame StoreTrainingGame(string fixtureId, VolleyballDiscipline discipline)
        {
            // Last picks the latest event of each type the generator produced, and throws if the
            // generator produced none of that type.
            var trainingGameEvents = _trainingGameGenerator.GenerateTrainingGameEvents(fixtureId, discipline);
            var gameDetails = trainingGameEvents.OfType<GameDetailsUpdatedEvent>().Last();
            var teamDetails = trainingGameEvents.OfType<TeamDetailsUpdatedEventV2>().Last();
            var officialsDetails = trainingGameEvents.OfType<OfficialsUpdatedEventV2>().Last();
            
            // The setup holds only the officials and discipline; team and game details are carried
            // by the stored events.
            var gameSetup = new GameSetup
            {
                Officials = officialsDetails.Officials.TranslateOfficials(),
                Discipline = discipline.TranslateDiscipline(),
            };
            
            var gameSportData = new GameData
            {
                Court = gameDetails.GameDetails.Court
            };
            
            // Training games are stored as Manual, so OpenGame skips authentication. StreamKey
            // reuses the fixture id, and the state is SetupCompleted.
            var localGame = new LocalGame
            {
                FixtureId = fixtureId,
                StreamKey = fixtureId,
                GameKind = GameKind.Manual,
                LastUpdatedAtUtc = DateTime.UtcNow,
                ApplicationVersion = _applicationMetadata.VersionInfo.FullVersion,
                CompetitionName = gameDetails.GameDetails.CompetitionName,
                ScheduledDate = gameDetails.GameDetails.ScheduledOn,
                TeamOneName = teamDetails.TeamOneDetails.Name,
                TeamTwoName = teamDetails.TeamTwoDetails.Name,
                GameState = QuadeTra.LiveStats.Models.GameState.SetupCompleted,
                SetupDataVersion = "v2"
            };
            localGame.SetSetupData(gameSetup);
            localGame.SetSportData(gameSportData);
            _localGameRepository.Store(localGame);
            
            // The generated events are stored before the game is opened, so opening replays them
            // and the training match starts already past setup, as SetupCompleted records.
            _eventStore.Store(fixtureId, trainingGameEvents);
            _existingGamesNotifier.NotifyGamesUpdated();

            return localGame;
        }
        
        /// <summary>
        /// Authenticates and fetches prematch data with the given stream key. The stored game is
        /// Manual, with manualGameFixtureId as both its fixture id and stream key, so later opens
        /// skip re-authentication.
        /// </summary>
        private async Task<LocalGame> GetAndStoreStoreTrainingGameFromMatchKey(string streamKey, string manualGameFixtureId, Guid correlationId, CancellationToken cancellationToken)
        {
            await _authenticationService.Authenticate(streamKey, correlationId, cancellationToken);
            var prematchData = await GetPrematchData(streamKey, correlationId, cancellationToken);
            var gameSportData = new GameData
            {
                Court = prematchData.Setup?.Venue?.Court
            };

            var localGame = new LocalGame
            {
                FixtureId = manualGameFixtureId,
                StreamKey = manualGameFixtureId,
                GameKind = GameKind.Manual,
                LastUpdatedAtUtc = DateTime.UtcNow,
                ApplicationVersion = _applicationMetadata.VersionInfo.FullVersion,
                CompetitionName = prematchData.Setup?.Competition?.Name?.Local,
                ScheduledDate = prematchData.Setup?.Match?.ScheduledTimeUtc,
                TeamOneName = prematchData.Setup?.TeamOne?.Name?.Local,
                TeamTwoName = prematchData.Setup?.TeamTwo?.Name?.Local,
                GameState = QuadeTra.LiveStats.Models.GameState.NotStarted,
                SetupDataVersion = "v2"
            };
            localGame.SetSetupData(prematchData);
            localGame.SetSportData(gameSportData);

            _localGameRepository.Store(localGame);
            _existingGamesNotifier.NotifyGamesUpdated();

            return localGame;
        }
        
        /// <summary>
        /// Stores only the discipline: GameState, names, court and sport data are left unset, and
        /// the stream key equals the fixture id.
        /// </summary>
        private LocalGame StoreManualGame(string fixtureId, VolleyballDiscipline discipline)
        {
            var gameSetup = new GameSetup
            {
                Discipline = discipline.TranslateDiscipline()
            };
            var localGame = new LocalGame
            {
                FixtureId = fixtureId,
                StreamKey = fixtureId,
                LastUpdatedAtUtc = DateTime.UtcNow,
                GameKind = GameKind.Manual,
                ApplicationVersion = _applicationMetadata.VersionInfo.FullVersion,
                SetupDataVersion = "v2"
            };
            localGame.SetSetupData(gameSetup);
            _localGameRepository.Store(localGame);
            _existingGamesNotifier.NotifyGamesUpdated();
            return localGame;
        }

        /// <summary>
        /// An open game is closed first, so the stop command, publish stop and report cancellation
        /// run before its data is removed; a failing close throws and nothing is deleted.
        /// </summary>
        public void DeleteGame(string fixtureId, Guid correlationId)
        {
            _logger.LogInformation("[{fixtureId}] Deleting game...", fixtureId);
            
            if (IsGameOpened(fixtureId))
            {
                CloseGameInternal(fixtureId, correlationId);
            }
            
            // The event stream, local record, publish statuses and report settings are all removed
            // by fixture id, and the list is notified only after every delete has run.
            _eventStore.Delete(fixtureId);
            _localGameRepository.Delete(fixtureId);
            _liveStreamPublishStatusRepository.Delete(fixtureId);
            _remoteStorePublishStatusRepository.Delete(fixtureId);
            _reportsSettingsRepository.Delete(fixtureId);
            _reportStorePublishStatusRepository.Delete(fixtureId);
            _existingGamesNotifier.NotifyGamesUpdated();
        }
        
        /// <summary>
        /// Listeners receive the fixture id; a handler exception is logged as a warning and
        /// rethrown to the close path.
        /// </summary>
        private void RaisePreMatchTestsReset(string fixtureId)
        {
            try
            {
                PreMatchTestsReset?.Invoke(this, new PreMatchTestsEventArgs(fixtureId));
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Error invoking {event} event.", nameof(this.PreMatchTestsReset));
                throw;
            }
        }
    }
}
