/*
 * Serves the game-setup screen over SignalR: each client call opens, checks, saves or clears the
 * setup of one fixture, keyed by a fixture id string. Reads come from the local game store. They
 * fall back to the pre-match warehouse client for keys that pass IsDwhFixtureKey, and the setup
 * read-model aggregator shapes them into view models. Edits become domain commands sent through
 * the game manager, while print and report settings go straight to the print manager. License
 * options decide which edited fields revert to the stored warehouse data, and pre-match system
 * checks are run, cancelled and reported through a tests runner and a test-results client.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataWarehouse;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using DataContracts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.PrintSettings;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using ImageInfo = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.ImageInfo;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{

    /// <summary>
    /// Most hub calls log the full exception and rethrow a HubHelper.Failure carrying a localized
    /// message. SaveGameInformation, SavePlayersInformation, SaveMiscConfigurations, CleanGameData,
    /// RunSystemChecks and SendSystemChecks have no such wrapper, so their exceptions reach the
    /// caller unchanged.
    /// </summary>
    public class GameSetupHub : Hub<IGameSetupHubClient>
    {
        /// <summary>
        /// Static, so every hub instance writes through the same logger.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameSetupHub>();
        private readonly GameManager gameManager;
        private readonly IGameDataManager gameDataManager;
        private readonly GameSetupReadModelAggregator gameSetupUiAggregator;
        private readonly ExistingGamesReadModelAggregator existingGamesAggregator;
        private readonly IPreMatchDataClient preMatchDataClient;
        private readonly IPreMatchTestClient preMatchTestClient;
        private readonly ILicensingClient licensingClient;
        private readonly IPrintManager printManager;
        private readonly IGlobalConfigurationManager globalConfigManager;
        private readonly ISystemInformationProvider systemInformationProvider;
        private readonly IPreMatchTestsRunner preMatchTestsRunner;
        /// <summary>
        /// Its Details.Type is sent as the application environment along with the system check
        /// results.
        /// </summary>
        private readonly LiveStatsEnvironment currentEnvironment;

        public GameSetupHub(
            GameManager gameManager, 
            GameSetupReadModelAggregator gameSetupUiAggregator, 
            ExistingGamesReadModelAggregator existingGamesAggregator, 
            IGameDataManager gameDataManager, 
            IPreMatchDataClient preMatchDataClient,
            IPreMatchTestClient preMatchTestClient,
            ILicensingClient licensingClient,
            IPrintManager printManager,
            IGlobalConfigurationManager globalConfigManager,
            ISystemInformationProvider systemInformationProvider,
            IPreMatchTestsRunner preMatchTestsRunner,
            LiveStatsEnvironment currentEnvironment)
        {
            // Only these five dependencies are guarded. SavePrintSettings checks printManager for
            // null, GetImageForReport checks licensingClient and SaveGameInformation uses
            // existingGamesAggregator null-conditionally; the other unguarded ones are used
            // directly.
            Guard.ArgumentNotNull(gameManager, nameof(gameManager));
            Guard.ArgumentNotNull(gameSetupUiAggregator, nameof(gameSetupUiAggregator));
            Guard.ArgumentNotNull(gameDataManager, nameof(gameDataManager));
            Guard.ArgumentNotNull(preMatchDataClient, nameof(preMatchDataClient));
            Guard.ArgumentNotNull(preMatchTestClient, nameof(preMatchTestClient));
            Guard.ArgumentNotNull(currentEnvironment, nameof(currentEnvironment));

            this.gameManager = gameManager;
            this.gameSetupUiAggregator = gameSetupUiAggregator;
            this.existingGamesAggregator = existingGamesAggregator;
            this.gameDataManager = gameDataManager;
            this.preMatchDataClient = preMatchDataClient;
            this.preMatchTestClient = preMatchTestClient;
            this.licensingClient = licensingClient;
            this.printManager = printManager;
            this.globalConfigManager = globalConfigManager;
            this.systemInformationProvider = systemInformationProvider;
            this.preMatchTestsRunner = preMatchTestsRunner;
            this.currentEnvironment = currentEnvironment;
        }

        /// <summary>
        /// Starts a blank setup under a newly generated fixture id and returns its initial view
        /// model, with the report language taken from the global configuration.
        /// </summary>
        public GetGameSetupResultViewModel CreateNewSetup(RequestMetadata requestMetadata)
        {
            // Generated before the try block so the error log can name the id that failed.
            var fixtureId = Guid.NewGuid().ToString();
            try
            {
                // The game is opened under the new id before the aggregator is asked for a view
                // model for that id.
                gameManager.OpenGame(fixtureId);
                var viewModel = gameSetupUiAggregator.GetViewModel(fixtureId);
                viewModel.PrintSettings.Language = globalConfigManager.Configuration.ReportsLanguage;
                // A blank setup gets a PersonalLicenseInfo built from an empty argument rather
                // than the active license that GetSetup uses.
                viewModel.LicenseDetails = new PersonalLicenseInfo("");
                return new GetGameSetupResultViewModel { GameSetup = viewModel };
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while creating new game setup: {0}.", fixtureId);
                throw HubHelper.Failure(Resources.Couldn_t_create_new_game_setup);
            }
        }

        /// <summary>
        /// Loads the local game, fetching and storing it from the warehouse when needed. It
        /// rebuilds the view model from stored setup data, compares it with the current warehouse
        /// fixture, seeds license images and fills in print settings. Any exception becomes the
        /// generic "couldn't open" failure.
        /// </summary>
        public async Task<GetGameSetupResultViewModel> GetSetup(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                DataWarehouse.RestClients.DataContracts.Fixture fixtureFromWarehouse = null;
                // The warehouse is always queried with this id, while the local game is stored and
                // shown under fixtureId, so the two ids may differ.
                string originalFixtureId = gameDataManager.GetOriginalFixtureId(fixtureId);
                var localGame = gameDataManager.GetGame(fixtureId);

                // && binds tighter than ||. Example: the local game exists, the original id "A"
                // differs from fixtureId "B", and SetupData is empty, so the game is refetched
                // from "A" and stored as "B". If the ids are equal and SetupData is empty, no
                // fetch happens.
                if (localGame is null || originalFixtureId != fixtureId && string.IsNullOrEmpty(localGame.SetupData))
                {
                    // Keys that are not warehouse keys cannot be fetched, so a game missing
                    // locally is reported as needing a new setup.
                    if (!originalFixtureId.IsDwhFixtureKey())
                    {
                        throw HubHelper.Failure(string.Format(Resources.Fixture__0__does_not_exist_in_local_database__Create_new_one, fixtureId));
                    }

                    // Unlike the TryGetFixtureFromWarehouse call below, a failure here aborts the
                    // whole open through the catch block.
                    fixtureFromWarehouse = await preMatchDataClient.GetFixture(originalFixtureId);
                    ValidateFixture(fixtureFromWarehouse);
                    localGame = fixtureFromWarehouse.ToLocalGame(fixtureId);
                    // Stored so the next call finds the game locally and skips this fetch.
                    gameDataManager.StoreGame(localGame);
                }
                
                // Setup data with the default match state means the game is still in setup, so the
                // view model is rebuilt from the stored setup data.
                if (!string.IsNullOrEmpty(localGame.SetupData) && localGame.Mode == default(DataContracts.MatchStateDto))
                {
                    // Reuses the fixture fetched above when there is one, so the warehouse is
                    // called at most once per open.
                    if (fixtureFromWarehouse is null)
                    {
                        // A failed fetch yields null here, which skips only the comparison and not
                        // the rebuild.
                        fixtureFromWarehouse = await TryGetFixtureFromWarehouse(originalFixtureId);
                    }
                    
                    var fixture =DataWarehouse.RestClients.GameSetupDataSerializer.Deserialize(localGame.SetupData);
                    // When deserialization gives null, the whole rebuild is skipped and the
                    // aggregator's existing view model is returned as is.
                    if (fixture != null)
                    {
                        var viewModel = fixture.ToViewModel();
                        viewModel.FixtureId = fixtureId;
                        viewModel.OriginalFixtureId = originalFixtureId;
                        viewModel.LicenseDetails = gameDataManager.GetActiveLicenseDetails(licensingClient);
                        
                        // The original is recorded first, then the current view model is reset to
                        // it, and only then is the game manager told to rebootstrap the fixture.
                        gameSetupUiAggregator.SetOriginalViewModel(fixtureId, viewModel);
                        gameSetupUiAggregator.ResetViewModel(fixtureId, viewModel);
                        gameManager.Rebootstrap(fixtureId);

                        if (fixtureFromWarehouse != null)
                        {
                            // Compares the aggregator's view model after the rebootstrap with a
                            // fresh view model built from the warehouse fixture.
                            var comparisonResults =
                                GameSetupViewModelComparer.Compare(gameSetupUiAggregator.GetViewModel(fixtureId),
                                    fixtureFromWarehouse.ToViewModel());
                            viewModel.OriginalComparisonDetails = comparisonResults;
                        }
                    }
                }

                var gameSetup = gameSetupUiAggregator.GetViewModel(fixtureId);
                // The names format is always taken from the local game record rather than from the
                // view model.
                gameSetup.DisplayNamesFormat = localGame.UiNamesFormat;
                
                // License images are applied only before any setup event is saved, so images a
                // user has already changed are not replaced on reopen.
                if (!gameSetupUiAggregator.AnyGameSetupEventsSaved(fixtureId))
                {
                    await SetDefaultImagesPerLicense(fixtureId, gameSetup);
                }

                // The report language falls back to the global configuration both when no settings
                // exist and when the stored settings have no language.
                var settings = printManager.GetPrintSettings(fixtureId);
                if (settings != null)
                {
                    gameSetup.PrintSettings = PrintSettingsViewModel.FromFixtureSettings(settings);
                    if (!gameSetup.PrintSettings.Language.HasValue)
                    {
                        gameSetup.PrintSettings.Language = globalConfigManager.Configuration.ReportsLanguage;
                    }
                }
                else
                {
                    gameSetup.PrintSettings.Language = globalConfigManager.Configuration.ReportsLanguage;
                }

                return new GetGameSetupResultViewModel { GameSetup = gameSetup };
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while opening game {0}.", fixtureId);
                throw HubHelper.Failure(Resources.Couldn_t_open_the_game);
            }
        }

        /// <summary>
        /// Any exception is logged as a warning and turned into null, so the caller treats the
        /// warehouse as unavailable instead of failing.
        /// </summary>
        private async Task<DataWarehouse.RestClients.DataContracts.Fixture> TryGetFixtureFromWarehouse(string fixtureId)
        {
            try
            {
                return await preMatchDataClient.GetFixture(fixtureId);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Could not get fixture [{fixtureId}] from warehouse.");
                return null;
            }
        }

        /// <summary>
        /// The checks run from the outermost part inward and stop at the first missing one. Callers
        /// let the ArgumentException reach their catch blocks, where it becomes a hub failure.
        /// </summary>
        private static void ValidateFixture(DataWarehouse.RestClients.DataContracts.Fixture fixture)
        {
            if (fixture.MatchInformation == null)
            {
                throw new ArgumentException("Game information is invalid: match information missing");
            }

            if (fixture.MatchInformation.Competition == null)
            {
                throw new ArgumentException("Game information is invalid: competition information missing");
            }

            if (fixture.MatchInformation.League == null)
            {
                throw new ArgumentException("Game information is invalid: league information missing");
            }

            if (fixture.MatchInformation.Match == null)
            {
                throw new ArgumentException("Game information is invalid: match setup missing");
            }

            // The null-conditional rejects both a null Teams and a null TeamsCollection.
            if (fixture.MatchInformation.Teams?.TeamsCollection == null)
            {
                throw new ArgumentException("Game information is invalid: teams setup missing");
            }
        }

        /// <summary>
        /// Copies the header and footer image URLs from the license's match details into the
        /// fixture's print settings. Settings are created when the fixture has none.
        /// </summary>
        private async Task SetDefaultImagesPerLicense(string fixtureId, GameSetupViewModel gameSetup)
        {
            var matchDetails = gameSetup.LicenseDetails?.GetMatch(fixtureId);
            // Example: a license match with only a HeaderImageUrl enters this block, replaces the
            // header and keeps the stored footer. With neither URL set, nothing is written.
            if (!string.IsNullOrEmpty(matchDetails?.FooterImageUrl) || !string.IsNullOrEmpty(matchDetails?.HeaderImageUrl))
            {

                var existingSettings = printManager.GetPrintSettings(fixtureId);
                var header = existingSettings?.ReportHeader;
                var footer = existingSettings?.ReportFooter;

                if (!string.IsNullOrEmpty(matchDetails.FooterImageUrl))
                {
                    // When the lookup returns nothing, the slot becomes null instead of keeping
                    // the stored image, because the default passed is null.
                    footer = await GetImageForReport(matchDetails.FooterImageUrl, null);
                }

                if (!string.IsNullOrEmpty(matchDetails.HeaderImageUrl))
                {
                    header = await GetImageForReport(matchDetails.HeaderImageUrl, null);
                }

                // Existing settings are updated in place so their other fields, such as print
                // defaults and quick print, are kept.
                if (existingSettings != null)
                {
                    existingSettings.ReportFooter = footer;
                    existingSettings.ReportHeader = header;
                    printManager.ApplySettings(fixtureId, existingSettings);
                }
                else
                {
                    var settings = new FixturePrintAndReportSettings
                    {
                        ReportFooter = footer,
                        ReportHeader = header
                    };

                    printManager.ApplySettings(fixtureId, settings);
                }
            }
        }

        /// <summary>
        /// Reports whether the fixture can be opened: it exists locally, or it is a warehouse key
        /// whose fixture the warehouse returns and which passes validation.
        /// </summary>
        public async Task<GameExistsResultViewModel> CheckGameExists(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                bool gameExists = gameDataManager.GetGame(fixtureId)!=null;
                var isDwhFixtureKey = fixtureId.IsDwhFixtureKey();
                
                // Example: a local game gives true with no network call. A missing game with a
                // non-warehouse key gives false, also without a call.
                if (!gameExists && isDwhFixtureKey)
                {
                    var fixture = await preMatchDataClient.GetFixture(fixtureId);
                    
                    // A null fixture leaves the result false, but an invalid one throws and
                    // surfaces as a load failure rather than as false.
                    if (fixture != null)
                    {
                        ValidateFixture(fixture);
                    
                        gameExists = true;
                    }
                }

                return new GameExistsResultViewModel { GameExists = gameExists };
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while checking if game exists: {0}", fixtureId);
                throw HubHelper.Failure(string.Format(Resources.Couldn_t_load_game_details_for_match_key_0,
                    fixtureId));
            }
        }

        /// <summary>
        /// Returns the runner's current tests for the fixture, whatever their state.
        /// </summary>
        public Test[] GetSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            return preMatchTestsRunner.GetTests(fixtureId);
        }

        public void CancelSystemChecksRun(RequestMetadata requestMetadata, string fixtureId)
        {
            preMatchTestsRunner.CancelTestsRun(fixtureId);
        }

        /// <summary>
        /// Awaits the whole run. Progress reporting, if any, is left to the runner.
        /// </summary>
        public async Task RunSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            await preMatchTestsRunner.RunTests(fixtureId, true);
        }

        /// <summary>
        /// The tests argument is ignored; results are read from the runner in the overload below.
        /// </summary>
        [System.Obsolete("Use the below method without tests argument.")]
        public async Task SendSystemChecks(RequestMetadata requestMetadata, string fixtureId, string internetType, Test[] tests, StatisticianViewModel[] statisticians)
        {
            await this.SendSystemChecks(requestMetadata, fixtureId, internetType, statisticians);
        }

        /// <summary>
        /// Sends the passed system checks, local system information and statistician details to the
        /// test-results client for warehouse fixtures. It returns quietly when there is nothing to
        /// report against.
        /// </summary>
        public async Task SendSystemChecks(RequestMetadata requestMetadata, string fixtureId, string internetType, StatisticianViewModel[] statisticians)
        {
            // Non-warehouse fixtures have no match or league ids to report against.
            if (!fixtureId.IsDwhFixtureKey())
            {
                return;
            }

            DataWarehouse.RestClients.DataContracts.Fixture fixture;
          
            // Stored setup data is preferred to a warehouse call, and the warehouse is reached
            // only when the game has none.
            var setupData = gameDataManager.GetGame(fixtureId)?.SetupData;
            if (!string.IsNullOrEmpty(setupData))
            {
                fixture = DataWarehouse.RestClients.GameSetupDataSerializer.Deserialize(setupData);
            }
            else
            {
                try
                {
                    fixture = await preMatchDataClient.GetFixture(fixtureId);
                }
                catch (DataWarehouseException ex)
                {
                    Logger.Warn(ex, "Error getting fixture from warehouse. Fixture id {0}", fixtureId);
                    return;
                }
            }

            if (fixture != null)
            {
                // Example: of tests that are executed and passed, executed and failed, and not
                // run, only the first is sent.
                var testResults = preMatchTestsRunner.GetTests(fixtureId)
                    .Where(t => t.State == TestState.Executed && t.Passed).ToArray();
                var localSystemInfo = systemInformationProvider.GetSystemInformation();

                var applicationInfo = new ApplicationInformation
                {
                    ApplicationId = ApplicationMetadata.ApplicationId,
                    ApplicationDisplayName = ApplicationMetadata.ApplicationDisplayName,
                    Language = globalConfigManager.Configuration.UiLanguage,
                    ApplicationEnvironment = currentEnvironment.Details.Type
                };

                var statisticiansForTest = PreMatchTestsModelTranslator.Translate(statisticians);

                // MatchInformation is not validated on this path, so deserialized setup data must
                // carry Match and League.
                var matchId = fixture.MatchInformation.Match.MatchId;
                var leagueId = fixture.MatchInformation.League.LeagueId;
                await preMatchTestClient.SendTestResults(matchId, leagueId, applicationInfo, localSystemInfo,
                    internetType,
                    PreMatchTestsModelTranslator.Translate(testResults), statisticiansForTest);
            }
        }

        /// <summary>
        /// Removes the local game and its print settings first, then sends a clear command. The
        /// command uses two new GUIDs rather than the request's correlation id.
        /// </summary>
        public async Task CleanGameData(RequestMetadata requestMetadata, string fixtureId)
        {
            gameDataManager.RemoveGame(fixtureId);
            printManager.RemoveFixtureSettings(fixtureId);

            await ExecuteCommand(new ClearFixtureCommand(Guid.NewGuid(), Guid.NewGuid(), fixtureId));
        }

        /// <summary>
        /// Saves the general information after restoring any fields the license does not allow to
        /// change, then sends one command carrying the general info, officials, rules, operating
        /// mode, license options and statisticians.
        /// </summary>
        public async Task SaveGameInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
        {
            // Prefers the license already held on the setup view model, falling back to the active
            // license.
            var licenseDetails = gameSetupUiAggregator.GetViewModel(fixtureId)?.LicenseDetails
                                 ?? gameDataManager.GetActiveLicenseDetails(licensingClient);
            var licOptions = licenseDetails.ToDomainOptions(fixtureId);

            // Must run before the translations below, because it writes the stored values back
            // into gameSetup.
            EnsureMandatoryDataIsNotChanged(fixtureId, licOptions, gameSetup);

            var generalInfo = gameSetup.GeneralInfo?.ToDomain();
            // Officials that report IsEmpty are dropped, so blank rows from the form are not sent.
            var officials = gameSetup.Officials?.Where(o => !o.IsEmpty()).Select(o => o.Translate()).ToArray();
            var operatingMode = gameSetup.OperatingMode?.ToDomain();
            var rules = gameSetup.Rules?.ToDomain();
            // Statisticians default to an empty array, while the other parts stay null when the
            // view model leaves them out.
            var statisticians = gameSetup.Statisticians?.Select(CommandTranslator.Translate).ToArray()
                                ?? Array.Empty<StatisticianInfo>();
            var cmd = new UpdateGeneralGameInformationCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, generalInfo, officials, rules, operatingMode, licOptions, statisticians);
            await ExecuteCommand(cmd);

            // Runs only after the command has been awaited, so the names format is not recorded if
            // the command throws.
            existingGamesAggregator?.SetDisplayNamesFormat(fixtureId, gameSetup.DisplayNamesFormat);
        }
        
        /// <summary>
        /// Merges the submitted print settings into the fixture's stored settings and pushes the
        /// refreshed setup back to the calling client only.
        /// </summary>
        public void SavePrintSettings(RequestMetadata requestMetadata, string fixtureId, PrintSettingsViewModel printSettings)
        {
            // Checked outside the try so the client gets this specific message instead of the
            // generic save failure.
            if (printManager == null)
            {
                throw HubHelper.Failure(Resources.Print_Manager_not_available);
            }

            try
            {
                var gameSetup = gameSetupUiAggregator.GetViewModel(fixtureId);
                if (gameSetup == null)
                {
                    throw new InvalidOperationException("Game view model not available.");
                }
                
                // Loading the stored settings first keeps fields this method does not set, such as
                // a QuickPrintSettings left unchanged below.
                var settings = printManager.GetPrintSettings(fixtureId) ?? new FixturePrintAndReportSettings();
                settings.DefaultPrintSettings = new DataContracts.Printing.PrintSettings
                {
                    NumberOfCopies = printSettings.NumberOfCopies,
                    PrinterName = printSettings.PrinterName,
                    TwoSided = printSettings.TwoSided,
                    ResolutionDpi = printSettings.ResolutionDpi,
                    Language = printSettings.Language.GetValueOrDefault(globalConfigManager.Configuration.ReportsLanguage).ConvertTo<DataContracts.LanguageDto>()
                };
                // The default box score type is saved only when the license allows setting it;
                // otherwise the stored value stays.
                if (gameSetup.LicenseDetails.LicenseOptions.SetBoxScore)
                {
                    settings.DefaultBoxScoreType = printSettings.DefaultBoxScoreType;
                }

                // A null QuickPrintSettings keeps the stored quick print settings instead of
                // clearing them.
                if (printSettings.QuickPrintSettings != null)
                {
                    settings.QuickPrintSettings = new ReportQuickPrintSettings
                    {
                        HotKey = printSettings.QuickPrintSettings.HotKey,
                        ReportType = printSettings.QuickPrintSettings.ReportType,
                        NumberOfCopies = printSettings.QuickPrintSettings.NumberOfCopies
                    };
                }

                // Header, footer and names format are always overwritten, so a null from the
                // client clears them.
                settings.ReportHeader = printSettings.ReportHeader;
                settings.ReportFooter = printSettings.ReportFooter;
                settings.NamesFormat = printSettings.NamesFormat;

                printManager.ApplySettings(fixtureId, settings);

                // Updates the aggregator's view model so the refresh sent next and later reads
                // show the new settings.
                gameSetup.PrintSettings = printSettings;

                // The request's correlation id is sent back so the caller can match the refresh to
                // its save.
                Clients.Caller.OnGameSetupRefreshed(requestMetadata.CorrelationId.ToString(), gameSetup);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error saving Print Settings.");
                throw HubHelper.Failure(Resources.Couldn_t_save_print_settings);
            }
        }

        /// <summary>
        /// Sends team info and non-empty member rows as one command. Any failure becomes the teams
        /// save failure.
        /// </summary>
        public async Task SaveTeamsInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
        {
            try
            {
                var cmd = new UpdateTeamsCommand(
                    Guid.NewGuid(),
                    requestMetadata.CorrelationId,
                    fixtureId,
                    gameSetup.Team1Info?.ToDomain(),
                    gameSetup.Team2Info?.ToDomain(),
                    gameSetup.Team1Members?.Where(m => !m.IsEmpty()).Select(m => m.Translate()).ToArray(),
                    gameSetup.Team2Members?.Where(m => !m.IsEmpty()).Select(m => m.Translate()).ToArray()
                );
                await ExecuteCommand(cmd);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error saving teams information.");
                throw HubHelper.Failure(Resources.Couldn_t_save_teams_information);
            }
        }

        /// <summary>
        /// Player lists pass through without filtering, and a missing team list is sent as null.
        /// </summary>
        public async Task SavePlayersInformation(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
        {
            var team1Players = gameSetup.Team1Players?.Select(p => p.ToDomain()).ToArray();
            var team2Players = gameSetup.Team2Players?.Select(p => p.ToDomain()).ToArray();

            var cmd = new UpdatePlayersCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, team1Players, team2Players);
            await ExecuteCommand(cmd);
        }

        /// <summary>
        /// Team 1's bench location and shooting direction each go as a separate command. They are
        /// awaited in order, so a failure in the first stops the second.
        /// </summary>
        public async Task SaveMiscConfigurations(RequestMetadata requestMetadata, string fixtureId, GameSetupViewModel gameSetup)
        {
            await ExecuteCommand(new UpdateTeamBenchLocationCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, 
                TeamId.Team1, MapLocation(gameSetup.Team1Info.BenchLocation)));
            await ExecuteCommand(new UpdateTeamShootingDirectionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, 
                TeamId.Team1, MapLocation(gameSetup.Team1Info.ShootingDirection)));

        }

        /// <summary>
        /// Maps the contract location enum to the domain enum value by value.
        /// </summary>
        private static Domain.Events.Location MapLocation(DataContracts.Events.LocationDto dto)
        {
            switch (dto)
            {
                case DataContracts.Events.LocationDto.Left: 
                    return Domain.Events.Location.Left;
                case DataContracts.Events.LocationDto.Right:
                    return Domain.Events.Location.Right;
                case DataContracts.Events.LocationDto.Undefined:
                    return Domain.Events.Location.Undefined;
                // Values outside the three known members, such as an out-of-range cast, throw
                // instead of mapping silently.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// For games with stored setup data, overwrites fields in gameSetup that the license
        /// options forbid editing, using the values in that stored data.
        /// </summary>
        private void EnsureMandatoryDataIsNotChanged(string fixtureId, Domain.LicenseOptions licenseOptions,
            GameSetupViewModel gameSetup)
        {
            var localGame = gameDataManager.GetGame(fixtureId);
            var setupData = localGame?.SetupData;
            // Without stored setup data nothing is reverted, whatever the license options are.
            if (!string.IsNullOrWhiteSpace(setupData))
            {
                var warehouseFixture = DataWarehouse.RestClients.GameSetupDataSerializer.Deserialize(setupData);
                var warehouseViewModel = warehouseFixture.ToViewModel();
                if (!licenseOptions.AllowEditingGameDetails)
                {
                    // GeneralInfo and Rules are written directly, so the view model must supply
                    // them whenever the matching option is off.
                    gameSetup.GeneralInfo.Number = warehouseViewModel.GeneralInfo.Number;
                    gameSetup.GeneralInfo.CompetitionName = warehouseViewModel.GeneralInfo.CompetitionName;
                    gameSetup.GeneralInfo.ScheduledOn = warehouseViewModel.GeneralInfo.ScheduledOn;
                }

                if (!licenseOptions.AllowChangeRulesets)
                {
                    gameSetup.Rules.NumberOfPeriods = warehouseViewModel.Rules.NumberOfPeriods;
                    gameSetup.Rules.PeriodLengthInMilliseconds = warehouseViewModel.Rules.PeriodLengthInMilliseconds;
                    gameSetup.Rules.OverTimePeriodLengthInMilliseconds =
                        warehouseViewModel.Rules.OverTimePeriodLengthInMilliseconds;
                }

                if (!licenseOptions.NameDisplayInternationalFormat)
                {
                    // Without the international-format option, any chosen names format resets to
                    // the enum default.
                    gameSetup.DisplayNamesFormat = default(DataContracts.NamesFormat);
                }
            }
        }

        /// <summary>
        /// Every command in this hub goes through this single path to the game manager.
        /// </summary>
        private async Task ExecuteCommand(Command cmd)
        {
            await gameManager.SendCommand(cmd);
        }

        /// <summary>
        /// Fetches an image through the licensing client and wraps it for reports. It returns
        /// defaultImage when there is no client, no URL or no result.
        /// </summary>
        private async Task<ImageInfo> GetImageForReport(string imageUrl, ImageInfo defaultImage)
        {
            if (licensingClient != null && !string.IsNullOrEmpty(imageUrl))
            {
                var imageResult = await licensingClient.GetImage(imageUrl);
                if (imageResult != null)
                {
                    // Builds a data URI. Example: Format "png" and Base64 "AAAA" give
                    // "data:image/png;base64,AAAA".
                    return new ImageInfo { Base64 = $"data:image/{imageResult.Format};base64,{imageResult.Base64}",
                        Format = imageResult.Format };
                }
            }
            return defaultImage;
        }
    }
}
