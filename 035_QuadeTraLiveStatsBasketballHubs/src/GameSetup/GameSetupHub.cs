/*
 * Serves the game-setup screen over SignalR. It creates or opens games through the lifecycle
 * manager and builds setup view models from the read-model aggregator. It saves the client's edits
 * by turning view-model sections into domain commands sent through the same manager. It also
 * drives pre-match system checks (build, run, cancel, report) and per-fixture print settings. Most
 * methods log failures with the fixture id or stream key and rethrow a hub failure built from a
 * localized resource message. A game must be opened, by CreateNewSetup or one of the OpenGame
 * methods, before GetSetup, which rejects fixtures the manager has not opened.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Prematch.Models;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.Exceptions;
using QuadeTra.LiveStats.Hubs.Licensing.Extensions;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.PreMatchTests;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Statistician = QuadeTra.LiveStats.PreMatchTests.Statistician;
using LicenseOptions = QuadeTra.LiveStats.Basketball.Domain.Commands.LicenseOptions;
using TeamId = QuadeTra.LiveStats.Basketball.Domain.Commands.TeamId;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public class GameSetupHub : Hub<IGameSetupHubClient>
{
    /// <summary>
    /// Static, so every hub instance shares one generator. It names the timing metrics started in
    /// CreateNewSetup and GetSetup, with "-" as the separator passed at creation.
    /// </summary>
    private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(GameSetupHub), "-");
    
    private readonly ILogger<GameSetupHub> _logger;
    private readonly IGameSetupClientNotifier _gameSetupClientNotifier;
    private readonly IGameLifecycleManager _gameManager;
    private readonly IGameDataManager _gameDataManager;
    private readonly GameSetupReadModelAggregator _gameSetupUiAggregator;
    private readonly IExistingGameProvider _existingGamesAggregator;
    private readonly IPreMatchTestClient _preMatchTestClient;
    private readonly IPrintManager _printManager;
    private readonly IGlobalConfigurationManager _globalConfigManager;
    private readonly ISystemInformationProvider _systemInformationProvider;
    private readonly GameSetupViewModelFactory _gameSetupViewModelFactory;
    private readonly IPreMatchTestsRunner _preMatchTestsRunner;
    private readonly ILiveStatsEnvironment _environment;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    private readonly LiveStreamPortChanger _portChanger;
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IDefaultLicenseProvider _defaultLicenseProvider;
    private readonly ISetupDataProvider _setupDataProvider;
    private readonly IGameImagesHandler _gameImagesHandler;
    private readonly IMatchAggregator _matchAggregator;
    private readonly IAggregateRepository<Fixture, string> _fixtureRepository;

    /// <summary>
    /// Only stores the injected services and does no validation. SignalR builds a hub per
    /// invocation, so the hub keeps no state of its own between calls; all shared state lives in
    /// these services.
    /// </summary>
    public GameSetupHub(
        ILogger<GameSetupHub> logger,
        IGameSetupClientNotifier gameSetupClientNotifier,
        IGameLifecycleManager gameManager,
        GameSetupReadModelAggregator gameSetupUiAggregator,
        IExistingGameProvider existingGamesAggregator,
        IGameDataManager gameDataManager,
        IPreMatchTestClient preMatchTestClient,
        IPrintManager printManager,
        IGlobalConfigurationManager globalConfigManager,
        ISystemInformationProvider systemInformationProvider,
        IPreMatchTestsRunner preMatchTestsRunner,
        ILiveStatsEnvironment environment,
        GameSetupViewModelFactory gameSetupViewModelFactory,
        IGameRulesetProvider gameRulesetProvider,
        LiveStreamPortChanger portChanger,
        ILocalGameRepository localGameRepository,
        IDefaultLicenseProvider defaultLicenseProvider,
        ISetupDataProvider setupDataProvider,
        IGameImagesHandler gameImagesHandler,
        IMatchAggregator matchAggregator,
        IAggregateRepository<Fixture, string> fixtureRepository)
    {
        _logger = logger;
        _gameSetupClientNotifier = gameSetupClientNotifier;
        _gameManager = gameManager;
        _gameSetupUiAggregator = gameSetupUiAggregator;
        _existingGamesAggregator = existingGamesAggregator;
        _gameDataManager = gameDataManager;
        _preMatchTestClient = preMatchTestClient;
        _printManager = printManager;
        _globalConfigManager = globalConfigManager;
        _systemInformationProvider = systemInformationProvider;
        _preMatchTestsRunner = preMatchTestsRunner;
        _environment = environment;
        _gameSetupViewModelFactory = gameSetupViewModelFactory;
        _gameRulesetProvider = gameRulesetProvider;
        _portChanger = portChanger;
        _localGameRepository = localGameRepository;
        _defaultLicenseProvider = defaultLicenseProvider;
        _setupDataProvider = setupDataProvider;
        _gameImagesHandler = gameImagesHandler;
        _matchAggregator = matchAggregator;
        _fixtureRepository = fixtureRepository;
    }

    /// <summary>
    /// Fetches fresh prematch data for the fixture and pushes both teams' player lists to clients
    /// through the notifier. The client learns the result from that notification; the method itself
    /// returns nothing.
    /// </summary>
    public async Task RefreshPrematchPlayers(RequestMetadata requestMetadata, string fixtureId)
    {
        // Checked outside the try so the disabled case logs its own reason. It still throws the
        // same user-facing message as any other refresh failure.
        if (!_environment.Configuration.IsPrematchRefreshEnabled)
        {
            _logger.LogError("[{fixtureId}] Error while refreshing prematch players. Prematch refresh is disabled.", fixtureId);
            throw HubHelper.Failure(Resources.Error_could_not_refresh_players_list);
        }

        try
        {
            using CancellationTokenSource cancellationTokenSource = new(TimeoutConstants.GetPrematchTimeout);
            // The source cancels the fetch once the prematch timeout elapses. The using
            // declaration disposes it when the try block ends.
            PrematchData prematchData = await _gameManager.GetPrematchDataAsync(fixtureId, requestMetadata.CorrelationId, cancellationTokenSource.Token).ConfigureAwait(false);
            // A missing setup or team falls back to an empty player array. In that case the client
            // receives an empty list rather than an error.
            _gameSetupClientNotifier.NotifyPrematchPlayersUpdated(
                fixtureId,
                _gameSetupViewModelFactory.CreatePlayers(prematchData.Setup?.MatchInformation.TeamOne?.Players ?? Array.Empty<LocalStorage.Models.V2.Player>()),
                _gameSetupViewModelFactory.CreatePlayers(prematchData.Setup?.MatchInformation.TeamTwo?.Players ?? Array.Empty<LocalStorage.Models.V2.Player>()),
                requestMetadata.CorrelationId);
        }
        catch (Exception e)
        {
            // Every failure, including a timeout cancellation, reaches this catch and is reported
            // with the same refresh-failure message, without the inner exception.
            _logger.LogError(e, "[{fixtureId}] Error while refreshing prematch players.", fixtureId);
            throw HubHelper.Failure(Resources.Error_could_not_refresh_players_list);
        }
    }

    /// <summary>
    /// Builds a manual game under a new GUID fixture id and opens it. It then returns the
    /// aggregated view model with the reports language and default license filled in. The order
    /// matters: the game data must exist before it is opened, and the view model is read only after
    /// opening.
    /// </summary>
    public async Task<GetGameSetupResultViewModel> CreateNewSetup(RequestMetadata requestMetadata)
    {
        using var time = Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Creating manual game setup", $"{nameof(GameSetupHub)}.{nameof(CreateNewSetup)}"));

        // Created before the try so the catch can log the fixture id even when game creation
        // fails.
        string fixtureId = Guid.NewGuid().ToString();

        try
        {
            _gameDataManager.CreateManualGame(fixtureId);
            await _gameManager.OpenGameAsync(fixtureId, requestMetadata.CorrelationId, CancellationToken.None);
            GameSetupViewModel gameSetup = _gameSetupUiAggregator.GetViewModel(fixtureId);

            // The new setup starts with the globally configured reports language. The license
            // comes from the default provider, called with an empty key and null.
            gameSetup.PrintSettings.Language = _globalConfigManager.Configuration.ReportsLanguage;
            gameSetup.LicenseDetails = _defaultLicenseProvider.GetLicense("", null).ToHubModel();

            return new GetGameSetupResultViewModel { GameSetup = gameSetup };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error while creating new game setup.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup, e);
        }
    }

    /// <summary>
    /// Returns the setup view model for an already opened fixture. On the way it applies print
    /// images when needed, loads stored print settings, and may attach a prematch mismatch report.
    /// </summary>
    public async Task<GetGameSetupResultViewModel> GetSetup(RequestMetadata requestMetadata, string fixtureId)
    {
        using var time = Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Getting game setup", $"{nameof(GameSetupHub)}.{nameof(GetSetup)}"));

        try
        {
            // This failure and the one below are thrown inside the try. The catch therefore
            // replaces them with the generic open-game failure and passes the original along.
            if (!_gameManager.IsGameOpened(fixtureId))
            {
                throw HubHelper.Failure(string.Format(Resources.Cannot_get_setup_for_not_opened_game_0, fixtureId));
            }

            LocalGame? localGame = _localGameRepository.Get(fixtureId);
            if (localGame is null)
            {
                throw HubHelper.Failure(string.Format(Resources.Fixture__0__does_not_exist_in_local_database__Create_new_one, fixtureId));
            }

            _logger.LogInformation("[{fixtureId}] Getting game setup from GameSetupHub.", localGame.FixtureId);

            GameSetupViewModel gameSetup = _gameSetupUiAggregator.GetViewModel(localGame.FixtureId);

            // Print images are applied only while the fixture has no saved game-setup events.
            if (!_gameSetupUiAggregator.AnyGameSetupEventsSaved(localGame.FixtureId))
            {
                await _gameImagesHandler.ApplyPrintImagesAsync(localGame.FixtureId);
            }
            // Called after the image step. It overwrites the view model's print settings with what
            // the print manager has stored for the fixture.
            SetPrintSettings(gameSetup);

            // The mismatch check needs the configuration flag and a remote-kind game. Manual games
            // never fetch prematch here. The check writes its result onto gameSetup before it is
            // returned.
            if (_environment.Configuration.IsAutomaticPrematchMismatchCheckEnabled && localGame.IsRemoteKind())
            {
                await CheckForPrematchDataMismatch(localGame, requestMetadata.CorrelationId, gameSetup);
            }

            return new GetGameSetupResultViewModel { GameSetup = gameSetup };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error while opening game.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_open_the_game, e);
        }
    }

    /// <summary>
    /// Downloads the game for the stream key, opens it, and returns the string the lifecycle
    /// manager produces.
    /// </summary>
    public async Task<string> OpenGameByStreamKey(RequestMetadata requestMetadata, string streamKey)
    {
        try
        {
            return await _gameManager.DownloadAndOpenNewGameAsync(streamKey, requestMetadata.CorrelationId, CancellationToken.None);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{streamKey}] Error while opening game.", streamKey);
            throw HubHelper.Failure(Resources.Couldn_t_open_the_game, e);
        }
    }

    /// <summary>
    /// Opens a fixture that is known by id. Any failure becomes the generic open-game hub failure.
    /// </summary>
    public async Task OpenGameByFixtureId(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            await _gameManager.OpenGameAsync(fixtureId, requestMetadata.CorrelationId, CancellationToken.None);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error while opening game.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_open_the_game, e);
        }
    }
    
    /// <summary>
    /// Has no try/catch, so exceptions from the repository or lifecycle manager reach the client
    /// unwrapped. Steps: capture the stream key, delete the local game, reset the existing-games
    /// provider, then download and open the game again.
    /// </summary>
    public async Task DiscardLocalChangesAndDownloadFreshPrematch(RequestMetadata requestMetadata, string fixtureId)
    {
        _logger.LogInformation("[{fixtureId}] Deleting game data due to setup data mismatch.", fixtureId);

        // The stream key is captured before DeleteGameAsync, so the redownload does not depend on
        // reading the local record afterward.
        string? streamKey = _localGameRepository.Get(fixtureId).StreamKey;

        await _gameManager.DeleteGameAsync(new GameLifecycleContext
            {
                FixtureId = fixtureId,
                CorrelationId = requestMetadata.CorrelationId
            },
            CancellationToken.None);

        // Resets the existing-games provider between deletion and redownload.
        _existingGamesAggregator.ResetGames();

        _logger.LogInformation("[{fixtureId}] Redownloading prematch...", fixtureId);
        await _gameManager.DownloadAndOpenNewGameAsync(streamKey, requestMetadata.CorrelationId, CancellationToken.None);
    }
    
    /// <summary>
    /// Takes the fixture's current rules view model and applies the default ruleset's rules for the
    /// given gender. It returns the result to the caller and saves nothing.
    /// </summary>
    public GameRules.GameRulesViewModel GetRulesByGender(RequestMetadata requestMetadata, string fixtureId, TeamInfo.Gender gender)
    {
        try
        {
            GameRules.GameRulesViewModel gameRulesInfo = _gameSetupUiAggregator.GetViewModel(fixtureId).Rules;
            IGameRuleset gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();
            gameRulesInfo.SetGenderRules(gender, gameRuleset);

            return gameRulesInfo;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error while getting rules by gender.", fixtureId);
            throw HubHelper.Failure(Resources.ErrorCannotGetFixtureData, e);
        }
    }

    /// <summary>
    /// Asks the lifecycle manager whether a game exists for the stream key, bounded by the prematch
    /// timeout.
    /// </summary>
    public async Task<GameExistsResultViewModel> CheckGameExists(RequestMetadata requestMetadata, string streamKey)
    {
        try
        {
            CancellationTokenSource cancellationTokenSource = new(TimeoutConstants.GetPrematchTimeout);
            return await _gameManager.CheckGameExists(streamKey, requestMetadata.CorrelationId, cancellationTokenSource.Token);
        }
        catch (StreamKeyAuthenticationException e)
        {
            // A stream-key authentication failure is an expected outcome. It is logged at
            // information level and reported as "game not found", without the inner exception.
            _logger.LogInformation(e, "[{streamKey}] Game authentication failed.", streamKey);
            throw HubHelper.Failure(Resources.Couldn_t_find_the_game);
        }
        catch (Exception e)
        {
            // Any other failure is logged as an error. The stream key is formatted into the user
            // message.
            _logger.LogError(e, "[{streamKey}] Failure while checking if game exists.", streamKey);
            throw HubHelper.Failure(string.Format(Resources.Couldn_t_load_game_details_for_match_key_0, streamKey), e);
        }
    }
    
    /// <summary>
    /// Builds test settings from the environment configuration and the fixture's stored setup,
    /// which may be null. It then returns the runner's tests for the fixture; nothing is executed
    /// here.
    /// </summary>
    public Test[] GetSystemChecks(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            LocalStorage.Models.V2.GameSetup? setup = _setupDataProvider.Get(fixtureId);
            PreMatchTestsSettings settings = PreMatchTestsSettingsFactory.New(_environment.Configuration, setup);
            Test[] tests = _preMatchTestsRunner.GetOrCreateTests(fixtureId, settings);

            return tests;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error retrieving system checks.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_get_system_check_results, e);
        }
    }

    /// <summary>
    /// Forwards cancellation of the fixture's test run to the runner. Runner errors become a hub
    /// failure.
    /// </summary>
    public void CancelSystemChecksRun(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            _preMatchTestsRunner.CancelTestsRun(fixtureId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error cancelling system checks run.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_cancel_system_checks_run, e);
        }
    }

    /// <summary>
    /// GetOrCreateTests runs first with the current settings so the tests exist before RunTests,
    /// which receives only the fixture id and correlation id.
    /// </summary>
    public async Task RunSystemChecks(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            LocalStorage.Models.V2.GameSetup? setup = _setupDataProvider.Get(fixtureId);
            PreMatchTestsSettings settings = PreMatchTestsSettingsFactory.New(_environment.Configuration, setup);
            _preMatchTestsRunner.GetOrCreateTests(fixtureId, settings);
            await _preMatchTestsRunner.RunTests(fixtureId, requestMetadata.CorrelationId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error running system checks.", fixtureId);
            throw HubHelper.Failure(Resources.Error_running_system_checks, e);
        }
    }

    /// <summary>
    /// Errors here are only logged and never rethrown, so the client gets no failure when the port
    /// cannot be set.
    /// </summary>
    public void SetLiveStreamPortFromPreMatchChecks(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            _portChanger.SetDefaultPortFromPreMatch(fixtureId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Failed to set default port.", fixtureId);
        }
    }

    /// <summary>
    /// Reports executed pre-match test results for remote-kind games. It returns silently for other
    /// kinds, when prematch cannot be fetched, or when either stats-engine id is missing. Failures
    /// outside the inner fetch become a hub failure.
    /// </summary>
    public async Task SendSystemChecks(
        RequestMetadata requestMetadata,
        string fixtureId,
        string internetType,
        StatisticiansInfo.StatisticianViewModel[] statisticians)
    {
        try
        {
            LocalGame localGame = _localGameRepository.Get(fixtureId);
            if (!localGame.IsRemoteKind())
            {
                return;
            }
            // Stored setup data comes first. The prematch service is asked only when nothing is
            // stored locally.
            LocalStorage.Models.V2.GameSetup? setup = _setupDataProvider.Get(localGame);
            if(setup is null)
            {
                try
                {
                    CancellationTokenSource cancellationTokenSource = new(TimeoutConstants.GetPrematchTimeout);
                    PrematchData prematchData = await _gameManager.GetPrematchDataAsync(fixtureId, requestMetadata.CorrelationId, cancellationTokenSource.Token);
                    setup = prematchData.Setup;
                }
                catch (GameLifecycleException ex)
                {
                    _logger.LogWarning(ex, "[{fixtureId}] Error getting prematch from service.", fixtureId);
                    return;
                }
            }
            // Both the match and the league stats-engine ids are required. For example, if the
            // league id is null, nothing is sent. This check also makes the int casts below safe
            // from null.
            if (setup?.MatchInformation.Match?.Id.StatsEngineId is null || setup.MatchInformation.League?.Id.StatsEngineId is null)
            {
                return;
            }
            // Uses the overload without settings and keeps only tests in the Executed state.
            // Pending or cancelled tests are not reported.
            Test[] tests = _preMatchTestsRunner.GetOrCreateTests(fixtureId)
                .Where(t => t.State == TestState.Executed)
                .ToArray();
            var systemInformation = _systemInformationProvider.GetSystemInformation();
            ApplicationInformation appInfo = new()
            {
                ApplicationId = _environment.ApplicationMetadata.ApplicationId,
                ApplicationDisplayName = _environment.ApplicationMetadata.ApplicationDisplayName,
                Language = _globalConfigManager.Configuration.UiLanguage,
                ApplicationEnvironment = _environment.Details.Type,
                Version = _environment.ApplicationMetadata.VersionInfo.BuildVersion
            };
            Statistician[] sts = PreMatchTestsModelTranslator.Translate(statisticians);
            // The nullable ids were checked above, so these casts cannot hit a null value.
            int matchId = (int)setup.MatchInformation.Match.Id.StatsEngineId;
            int competitionId = (int)setup.MatchInformation.League.Id.StatsEngineId;

            await _preMatchTestClient.SendTestResults(
                matchId,
                competitionId,
                appInfo,
                systemInformation,
                internetType,
                tests,
                sts);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error publishing system check results.", fixtureId);
            throw HubHelper.Failure(Resources.Error_sending_system_check_results, e);
        }
    }

    /// <summary>
    /// Saves the general-information section. It first forces license-protected fields back to
    /// their stored values, then validates officials and coerces the court type. It sends one
    /// command and afterwards refreshes dependent state and notifies clients. Has no try/catch, so
    /// errors reach the client unwrapped.
    /// </summary>
    public async Task SaveGameInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
    {
        // Runs before anything reads gameSetup, because it overwrites fields in place. Every later
        // step sees the enforced values.
        EnsureMandatoryDataIsNotChanged(fixtureId, gameSetup.LicenseDetails, gameSetup);

        // Empty official rows are dropped. A null Officials array stays null here and is passed on
        // as null.
        OfficialsInfo.OfficialViewModel[]? nonEmptyOfficials = gameSetup.Officials?.Where(o => !o.IsEmpty()).ToArray();
        // Any remaining official without a type rejects the whole save. The HubException carries
        // this literal message to the client.
        if (nonEmptyOfficials is not null && nonEmptyOfficials.Any(o => !o.OfficialType.HasValue))
        {
            throw new HubException("Role not specified for not empty official.");
        }

        // Without license details from the client, this uses the same default license that
        // CreateNewSetup shows.
        LicenseOptions licenseOptions = gameSetup.LicenseDetails?.ToCommandOptions(fixtureId)
                                        ?? _defaultLicenseProvider.GetLicense("", null).ToHubModel().ToCommandOptions(fixtureId);

        IGameRuleset gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();
        CourtTypeDto[] availableCourtTypes = gameRuleset.Game.ToEventAvailableCourtTypes();
        // A court type not offered by the default ruleset is replaced by the first one it offers.
        // For example, with available types [A, B] and a chosen C, A is saved. A null court type
        // is left unchanged.
        if (gameSetup.GeneralInfo.CourtType != null && gameSetup.GeneralInfo.CourtType.Value.NotIn(availableCourtTypes))
        {
            gameSetup.GeneralInfo.CourtType = availableCourtTypes.First();
        }

        UpdateGeneralGameInformationCommand cmd = new(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
        {
            GameDetails = gameSetup.GeneralInfo.ToCommandGeneralGameInfo(),
            Officials = nonEmptyOfficials.ToCommandOfficials(),
            GameRules = gameSetup.Rules.ToCommandGameRulesInfo(gameRuleset),
            OperatingMode = gameSetup.OperatingMode.ToCommandOperatingModeInfo(),
            Statisticians = gameSetup.Statisticians.ToCommandStatisticiansInfo(),
            LicenseOptions = licenseOptions
        };

        // Only logs whether a license key was supplied, never the key itself.
        _logger.LogInformation("[{fixtureId}] Saving game information window. License key provided: {hasLicenseKey}",
            fixtureId,
            !string.IsNullOrEmpty(gameSetup.LicenseDetails?.Key));

        // Foul types are written into the existing-games local data before the command is sent.
        _existingGamesAggregator?.SetLocalData(
            fixtureId,
            localData =>
            {
                localData.FoulTypes = gameSetup.GeneralInfo.FoulTypes;
            });

        // The follow-up steps depend on the command having been applied.
        await ExecuteCommand(cmd);

        // After the command: store the names format, refresh match configuration, and give the
        // fixture aggregate the fixture-specific ruleset. The command itself was built with the
        // default ruleset. Last, notify clients with a freshly aggregated view model.
        _existingGamesAggregator?.SetDisplayNamesFormat(fixtureId, gameSetup.DisplayNamesFormat);
        _matchAggregator.RefreshMatchConfiguration(fixtureId);
        _fixtureRepository.Get(fixtureId).RefreshGameRuleset(_gameRulesetProvider.GetGameRuleset(fixtureId));
        _gameSetupClientNotifier.NotifyGameSetupRefreshed(fixtureId, _gameSetupUiAggregator.GetViewModel(fixtureId), requestMetadata.CorrelationId);
    }
    
    /// <summary>
    /// Merges the submitted print settings into the fixture's stored settings, or into new settings
    /// when none exist. It applies them through the print manager and notifies clients with the
    /// updated setup.
    /// </summary>
    public void SavePrintSettings(RequestMetadata requestMetadata, string fixtureId, PrintSettings.PrintSettingsViewModel printSettings)
    {
        // Checked outside the try, so a missing print manager gives its own dedicated message.
        if (_printManager is null)
        {
            throw HubHelper.Failure(Resources.Print_Manager_not_available);
        }

        try
        {
            // Any failure from here on, including this null view model, becomes the generic
            // save-print-settings failure.
            GameSetupViewModel? gameSetup = _gameSetupUiAggregator.GetViewModel(fixtureId);

            if (gameSetup is null)
            {
                throw new InvalidOperationException("Game view model not available.");
            }
            FixturePrintAndReportSettings fixturePrintSettings = _printManager.GetPrintSettings(fixtureId) ?? new FixturePrintAndReportSettings();

            // A null printer list becomes an empty array, so the stored settings never hold a null
            // list.
            PrinterOptions[] printerOptions = printSettings.PrintersOptions != null
                ? printSettings.PrintersOptions.Select(p => new PrinterOptions(p.PrinterName, p.NumberOfCopies)).ToArray()
                : Array.Empty<PrinterOptions>();

            // Default print settings are replaced as a whole. A null language falls back to the
            // global reports language.
            fixturePrintSettings.DefaultPrintSettings = new DataContracts.Printing.PrintSettings
            {
                PrinterName = printSettings.PrinterName,
                NumberOfCopies = printSettings.NumberOfCopies,
                PrintersOptions = printerOptions,
                TwoSided = printSettings.TwoSided,
                ResolutionDpi = printSettings.ResolutionDpi,
                Language = printSettings.Language ?? _globalConfigManager.Configuration.ReportsLanguage
            };

            // The default box score type is stored only when the fixture's license allows it.
            // Otherwise the stored value is kept.
            if (gameSetup.LicenseDetails.LicenseOptions.SetBoxScore)
            {
                fixturePrintSettings.DefaultBoxScoreType = printSettings.DefaultBoxScoreType;
            }
            // Quick-print settings are replaced only when the client sends them. A null keeps the
            // stored ones.
            if (printSettings.QuickPrintSettings is not null)
            {
                fixturePrintSettings.QuickPrintSettings = new ReportQuickPrintSettings()
                {
                    HotKey = printSettings.QuickPrintSettings.HotKey,
                    ReportType = printSettings.QuickPrintSettings.ReportType
                };
            }
            // Both flags compare image data before the header and footer are overwritten below, so
            // this order must stay. If the client changes the header to a custom image, the flag
            // passed to ApplySettings is true. If header and footer both match the defaults, it is
            // false even when they differ from what was stored.
            bool legacySettingsFormatUsed = fixturePrintSettings.ReportHeader?.Base64 != printSettings.ReportHeader?.Base64
                                            || fixturePrintSettings.ReportFooter?.Base64 != printSettings.ReportFooter?.Base64;
            FixturePrintAndReportSettings defaultPrintSettings = _printManager.GetDefaultPrintSettings();
            bool isDefaultImageSelected = defaultPrintSettings.ReportFooter?.Base64 == printSettings.ReportFooter?.Base64 &&
                                          defaultPrintSettings.ReportHeader?.Base64 == printSettings.ReportHeader?.Base64;
            
            fixturePrintSettings.ReportHeader = printSettings.ReportHeader;

            fixturePrintSettings.ReportFooter = printSettings.ReportFooter;

            fixturePrintSettings.NamesFormat = printSettings.NamesFormat;

            _logger.LogInformation("[{fixtureId}] Saving print settings.", fixtureId);
            _printManager.ApplySettings(fixtureId, fixturePrintSettings, (legacySettingsFormatUsed && !isDefaultImageSelected));
            // The submitted settings replace the view model's copy before notifying, so clients
            // see exactly what was saved.
            gameSetup.PrintSettings = printSettings;
            _gameSetupClientNotifier.NotifyGameSetupRefreshed(fixtureId, gameSetup, requestMetadata.CorrelationId); // trigger update
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error saving print settings.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_save_print_settings, e);
        }
    }
    
    /// <summary>
    /// Sends both teams' general details and their non-empty member rows in one command. Any
    /// failure becomes a hub failure.
    /// </summary>
    public async Task SaveTeamsInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
    {
        try 
        {
            UpdateTeamsCommand cmd = new(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
            {
                Team1Details = gameSetup.Team1Info.ToCommandTeamGeneralInfo(),
                Team2Details = gameSetup.Team2Info.ToCommandTeamGeneralInfo(),
                Team1Members = gameSetup.Team1Members.Where(m => !m.IsEmpty()).ToCommandTeamMembers(),
                Team2Members = gameSetup.Team2Members.Where(m => !m.IsEmpty()).ToCommandTeamMembers(),
            };

            await ExecuteCommand(cmd);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error saving teams information.", fixtureId);
            throw HubHelper.Failure(Resources.Couldn_t_save_teams_information, e);
        }
        
    }
    
    /// <summary>
    /// Has no try/catch, so errors reach the client unwrapped. When a team's info is null, that
    /// team's shirt set is sent as Unknown.
    /// </summary>
    public async Task SavePlayersInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
    {
        UpdatePlayersCommand cmd = new(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId)
        {
            Team1Players = gameSetup.Team1Players.ToCommandPlayers(),
            Team2Players = gameSetup.Team2Players.ToCommandPlayers(),
            Team1ShirtSet = gameSetup.Team1Info?.ShirtSet.ToCommandShirtSet() ?? ShirtSet.Unknown,
            Team2ShirtSet = gameSetup.Team2Info?.ShirtSet.ToCommandShirtSet() ?? ShirtSet.Unknown
        };

        await ExecuteCommand(cmd);
    }
    /// <summary>
    /// Sends two commands one after another, bench location first and then shooting direction. Both
    /// target TeamId.Team1 and read Team1Info.
    /// </summary>
    public async Task SaveMiscConfigurations(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
    {
        UpdateTeamBenchLocationCommand cmdTeamBenchLocation = new(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, TeamId.Team1, gameSetup.Team1Info.BenchLocation.ToCommandLocation());
        await ExecuteCommand(cmdTeamBenchLocation);
        UpdateTeamShootingDirectionCommand cmdTeamShootingDirection = new(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, TeamId.Team1, gameSetup.Team1Info.ShootingDirection.ToCommandLocation());
        await ExecuteCommand(cmdTeamShootingDirection);
    }

    /// <summary>
    /// Rebuilds a view model from the fixture's stored setup. It then copies back the game details,
    /// period rules and names format that the license does not allow editing. When no setup is
    /// stored, nothing is enforced.
    /// </summary>
    private void EnsureMandatoryDataIsNotChanged(string fixtureId, LicenseDetailedInfo licenseOptions, GameSetupViewModel gameSetup)
    {
        LocalStorage.Models.V2.GameSetup? setup = _setupDataProvider.Get(fixtureId);
        if (setup is null)
        {
            return;
        }
        
        GameSetupViewModel setupFromPrematch = _gameSetupViewModelFactory.CreateFromPreMatchApiFixture(fixtureId, setup);

        // The "!= true" comparison also applies the restriction when the license details are null.
        // For example, a null license restores number, competition name and scheduled time from
        // the stored setup.
        if (licenseOptions?.LicenseOptions.AllowEditingGameDetails != true)
        {
            gameSetup.GeneralInfo.Number = setupFromPrematch.GeneralInfo.Number;
            gameSetup.GeneralInfo.CompetitionName = setupFromPrematch.GeneralInfo.CompetitionName;
            gameSetup.GeneralInfo.ScheduledOn = setupFromPrematch.GeneralInfo.ScheduledOn;
        }

        if (licenseOptions?.LicenseOptions.AllowChangeRulesets != true)
        {
            gameSetup.Rules.NumberOfPeriods = setupFromPrematch.Rules.NumberOfPeriods;
            gameSetup.Rules.PeriodLengthInMilliseconds = setupFromPrematch.Rules.PeriodLengthInMilliseconds;
            gameSetup.Rules.OverTimePeriodLengthInMilliseconds = setupFromPrematch.Rules.OverTimePeriodLengthInMilliseconds;
        }

        // Without the international-format permission, the names format is forced to Local
        // whatever the client sent.
        if (licenseOptions?.LicenseOptions.NameDisplayInternationalFormat != true)
        {
            gameSetup.DisplayNamesFormat = NamesFormat.Local;
        }
    }

    /// <summary>
    /// Every save in this hub sends its commands through this one call to the lifecycle manager.
    /// </summary>
    private async Task ExecuteCommand(Command cmd)
    {
        await _gameManager.SendCommand(cmd);
    }
    
    /// <summary>
    /// Stored fixture print settings replace the view model's settings, with a missing language
    /// filled from the global reports language. Without stored settings, the view model keeps its
    /// own settings and only the language is set.
    /// </summary>
    private void SetPrintSettings(GameSetupViewModel gameSetup)
    {
        FixturePrintAndReportSettings? printSettings = _printManager.GetPrintSettings(gameSetup.FixtureId);
        if (printSettings is not null)
        {
            gameSetup.PrintSettings = PrintSettings.PrintSettingsViewModel.FromFixtureSettings(printSettings);
            gameSetup.PrintSettings.Language ??= _globalConfigManager.Configuration.ReportsLanguage;
        }
        else
        {
            gameSetup.PrintSettings.Language = _globalConfigManager.Configuration.ReportsLanguage;
        }
    }
    
    /// <summary>
    /// Compares the locally stored setup with freshly fetched prematch data. The differences are
    /// attached to the view model the caller returns.
    /// </summary>
    private async Task CheckForPrematchDataMismatch(LocalGame localGame, Guid correlationId, GameSetupViewModel gameSetupViewModel)
    {
        // The comparison runs only when setup data is stored and the game is still NotStarted.
        if (string.IsNullOrEmpty(localGame.SetupData) || localGame.GameState != GameState.NotStarted)
        {
            // DO NOT COMPARE IF GAME IS ALREADY IN PROGRESS
            return;
        }

        _logger.LogInformation("[{fixtureId}] Local game exists locally but is not started, getting prematch and checking for mismatch.", localGame.FixtureId);
        // The fetch is bounded by the prematch timeout. Any failure propagates to GetSetup, which
        // reports it as an open-game failure.
        CancellationTokenSource cancellationTokenSource = new(TimeoutConstants.GetPrematchTimeout);
        PrematchData prematchData = await _gameManager.GetPrematchDataAsync(localGame.FixtureId, correlationId, cancellationTokenSource.Token);

        // Without prematch setup, OriginalComparisonDetails stays unset and no mismatch is
        // reported.
        if (prematchData.Setup is null) {
            return;
        }

        GameSetupViewModel setupFromPrematch = _gameSetupViewModelFactory.CreateFromPreMatchApiFixture(localGame.FixtureId, prematchData.Setup);
        // A fresh view model from the aggregator is compared, not the one passed in, whose print
        // settings the caller has already replaced.
        GameSetupViewModel localSetup = _gameSetupUiAggregator.GetViewModel(localGame.FixtureId);
        gameSetupViewModel.OriginalComparisonDetails = GameSetupViewModelComparer.Compare(localSetup, setupFromPrematch);
        
        // The logged count is the number of comparison results. Each result can hold several
        // property differences, which are logged one by one at debug level below.
        _logger.LogInformation("[{fixtureId}] Mismatch for {count} properties.", localGame.FixtureId, gameSetupViewModel.OriginalComparisonDetails.Length);

        foreach (var result in gameSetupViewModel.OriginalComparisonDetails)
        {
            foreach (var property in result.Properties)
            {
                _logger.LogDebug(
                    "[{fixtureId}] Diff: {displayKey}({propertyName}): '{currentValue}' -> '{comparedValue}'",
                    localGame.FixtureId,
                    property.DisplayKey, property.PropertyName, property.CurrentValue, property.ComparedValue);
            }
        }
    }
}
