/*
 * Exposes support operations to connected clients over a SignalR hub: application, language and
 * machine information, power status, pre-match system checks, error reports, and opening web pages
 * or folders. Each public method reads from or forwards to injected services, so no request state
 * lives on the hub itself. Language settings are read from and written to the global configuration
 * manager, and GetApplicationInformation reuses the same private GetLanguageSettings as
 * GetApplicationLanguageSettings. System checks follow a sequence: GetSystemChecks builds or
 * fetches a fixture's tests, RunSystemChecks runs them, and SendSystemChecks submits those that
 * passed, while progress reaches clients through the broadcaster's event handlers. Most methods
 * log a failure and rethrow it as a HubHelper.Failure carrying a localized message.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.ErrorReporting;
using QuadeTra.LiveStats.Football.Configuration;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Football.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Utils;
using QuadeTra.LiveStats.Utils.PowerManagement;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using DotNetCultureName = System.String;

using Microsoft.AspNetCore.SignalR;
using League = QuadeTra.LiveStats.Football.Configuration.League;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    /// <summary>
    /// Strongly typed hub: calls back to clients go through IApplicationSupportHubClient, and each
    /// client-callable method takes RequestMetadata as its first argument.
    /// </summary>
    public class ApplicationSupportHub : Hub<IApplicationSupportHubClient>
    {
        /// <summary>
        /// Both addresses are opened through OpenWebSite, so they pass the same absolute http/https
        /// check as client-supplied URLs.
        /// </summary>
        private const string SupportWebSiteLink = "http://support.example/en/support/home";
        private const string UserManualWebSiteLink = "http://support.example/en/support/home";
        /// <summary>
        /// Static, so one logger serves every hub instance rather than being created per
        /// invocation.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<ApplicationSupportHub>();

        private readonly FixtureConfiguration _fixtureConfiguration;
        /// <summary>
        /// Its Configuration drives the in-venue feed test switch, the statistician network and
        /// post-game edit flags, and the authentication settings reported to clients.
        /// </summary>
        private readonly LiveStatsEnvironment<League> _currentEnvironment;
        private readonly IGlobalConfigurationManager _globalConfigManager;
        private readonly IResourceCultureManager _resourceCultureManager;
        private readonly ISystemInformationProvider _systemInformationProvider;
        private readonly ISystemComplianceEvaluator _systemComplianceEvaluator;
        private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;
        private readonly IPreMatchTestsRunner _preMatchTestsRunner;
        private readonly IPreMatchTestClient _preMatchTestClient;
        private readonly ILocalGameRepository _gamesRepository;
        private readonly IReleaseNotesService _releaseNotesService;
        private readonly IGameProvider _gameProvider;
        private readonly IErrorReportDataProvider _errorReportDataProvider;
        private readonly ApplicationErrorReporter _applicationErrorReporter;
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly GameLifecycleManager _gameLifecycleManager;

        public ApplicationSupportHub(FixtureConfiguration fixtureConfiguration,
            IGlobalConfigurationManager globalConfigManager,
            IResourceCultureManager resourceCultureManager,
            ISystemInformationProvider systemInformationProvider,
            ISystemComplianceEvaluator systemComplianceEvaluator,
            IPowerSupplyStatusProvider powerSupplyStatusProvider,
            IPreMatchTestsRunner preMatchTestsRunner,
            IPreMatchTestClient preMatchTestClient,
            LiveStatsEnvironment<League> environment,
            ILocalGameRepository gamesRepository,
            IReleaseNotesService releaseNotesService,
            IGameProvider gameProvider,
            IErrorReportDataProvider errorReportDataProvider,
            ApplicationErrorReporter applicationErrorReporter,
            IApplicationMetadata applicationMetadata,
            IActiveLicenseProvider activeLicenseProvider,
            GameLifecycleManager gameLifecycleManager)
        {
            _fixtureConfiguration = fixtureConfiguration;
            _globalConfigManager = globalConfigManager;
            _resourceCultureManager = resourceCultureManager;
            _systemInformationProvider = systemInformationProvider;
            _systemComplianceEvaluator = systemComplianceEvaluator;
            _powerSupplyStatusProvider = powerSupplyStatusProvider;
            _preMatchTestsRunner = preMatchTestsRunner;
            _preMatchTestClient = preMatchTestClient;
            _gamesRepository = gamesRepository;
            _releaseNotesService = releaseNotesService;
            _gameProvider = gameProvider;
            _errorReportDataProvider = errorReportDataProvider;
            _applicationErrorReporter = applicationErrorReporter;
            _applicationMetadata = applicationMetadata;
            _activeLicenseProvider = activeLicenseProvider;
            _gameLifecycleManager = gameLifecycleManager;
            _currentEnvironment = environment;
        }

        /// <summary>
        /// Collects identity, version, environment flags, fixture configuration and language
        /// settings into one object. Language is left null in the initializer and filled right
        /// after, because an object initializer cannot read LanguageSettings from the object it is
        /// still building. A failure is logged and replaced by a localized HubHelper.Failure
        /// without the original exception attached.
        /// </summary>
        public ApplicationInformation GetApplicationInformation(RequestMetadata requestMetadata)
        {
            try
            {
                var applicationInformation = new ApplicationInformation
                {
                    ApplicationId = _applicationMetadata.ApplicationId,
                    Name = _applicationMetadata.ApplicationDisplayName,
                    VersionInfo = _applicationMetadata.GetVersionInformation(),
                    LanguageSettings = GetLanguageSettings(),
                    EnvironmentType = _currentEnvironment.Details.Type,
                    IsSupportMode = _applicationMetadata.IsSupport,
                    FixtureConfiguration = _fixtureConfiguration,
                    IsStatisticianNetworkEnabled = _currentEnvironment.Configuration.IsStatisticianNetworkEnabled,
                    IsPostGameEditEnabledByDefault = _currentEnvironment.Configuration.IsPostGameEditsEnabled,
                    Language = null,
                    UserAuthenticationConfiguration = LiveStats.Hubs.Extensions.EnvironmentConfigurationExtensions.ToAuthenticationConfigurationHubModel(_currentEnvironment.Configuration)
                };
                // Derives the culture name from the UI language just placed in LanguageSettings,
                // so both values come from the same configuration read.
                applicationInformation.Language = applicationInformation.LanguageSettings.UserInterfaceLanguage.ToDotNetCultureName();
                return applicationInformation;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while getting application information.");
                throw HubHelper.Failure(Resources.Support_Couldn_t_retrieve_application_information);
            }
        }

        public MachineSpecification GetMachineSpecification(RequestMetadata requestMetadata)
        {
            try
            {
                // The builder is given system information and the global configuration before
                // GetMachineSpecification assembles the result, together with the compliance
                // evaluator passed to its constructor.
                return new MachineSpecificationBuilder(_systemComplianceEvaluator)
                    .SetSystemInformation(_systemInformationProvider.GetSystemInformation())
                    .SetGlobalConfiguration(_globalConfigManager.Configuration)
                    .GetMachineSpecification();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while getting machine specifications.");
                throw HubHelper.Failure(Resources.Support_Couldn_t_retrieve_machine_specifications);
            }
        }

        public PowerSupplyStatus GetPowerSupplyStatus(RequestMetadata requestMetadata)
        {
            // When the provider has no status, clients get a default PowerSupplyStatus rather than
            // null, matching what the broadcaster sends on a change.
            return _powerSupplyStatusProvider.Status?.ToModel() ?? new PowerSupplyStatus();
        }

        public Test[] GetSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            // The in-venue feed connectivity test is requested only when the current environment
            // enables the in-venue feed.
            var testsSettings = new PreMatchTestsSettings(
                RunInVenueFeedConnectivityTest: _currentEnvironment.Configuration.IsInVenueFeedEnabled
            );

            return _preMatchTestsRunner.GetOrCreateTests(fixtureId, testsSettings);
        }

        public void CancelSystemChecksRun(RequestMetadata requestMetadata, string fixtureId)
        {
            // Cancellation is keyed by fixture id alone and is not wrapped in the log-and-rethrow
            // used by other methods.
            _preMatchTestsRunner.CancelTestsRun(fixtureId);
        }

        public async Task RunSystemChecks(RequestMetadata requestMetadata, string fixtureId)
        {
            // Returns no results. Clients learn of progress when the runner raises
            // TestsStateChanged, which the broadcaster forwards together with the event's
            // correlation id.
            await _preMatchTestsRunner.RunTests(fixtureId, requestMetadata.CorrelationId);
        }

        /// <summary>
        /// Submits the passed tests of a fixture together with application, system and statistician
        /// details. It returns without sending anything when the id does not match the live-stream
        /// key format or no local game setup exists. Failures are logged with the fixture id and
        /// wrapped with the original exception.
        /// </summary>
        public async Task SendSystemChecks(RequestMetadata requestMetadata, string fixtureId, string internetType)
        {
            try
            {
                /* That piece of code submits only tests that passed because most likely someone will change fixture id and will get
                 * tests state of another fixture that could chare or not share the same setup. To avoid this confusion piece of code
                 * submits what we see on UI which is tests that are Passed. If we want to send all tests we need to implement properly
                 * Pre-Match Tests service.
                 */
                if (FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureId))
                {
                    // Null when the repository has no game for the id or when GetSetupData yields
                    // no setup; either case skips the send.
                    GameSetup? gameSetup = _gamesRepository.Get(fixtureId)?.GetSetupData<GameSetup>();

                    if (gameSetup != null)
                    {
                        // Unlike GetSystemChecks, this call passes no PreMatchTestsSettings. Only
                        // tests with Passed set are kept; for example, of five tests with two
                        // failed, three are submitted.
                        var testsToSend = _preMatchTestsRunner.GetOrCreateTests(fixtureId)
                            .Where(t => t.Passed)
                            .ToArray();

                        var systemInformation = _systemInformationProvider.GetSystemInformation();
                        // Named in full because the unqualified ApplicationInformation returned by
                        // GetApplicationInformation is a different type with other properties,
                        // such as Name and VersionInfo.
                        var appInfo = new QuadeTra.LiveStats.Configuration.ApplicationInformation
                        {
                            ApplicationId = _applicationMetadata.ApplicationId,
                            ApplicationDisplayName = _applicationMetadata.ApplicationDisplayName,
                            Language = _globalConfigManager.Configuration.UiLanguage,
                            ApplicationEnvironment = _currentEnvironment.Details.Type
                        };

                        // Missing match or league identifiers fall back to 0 instead of throwing,
                        // so the results are still sent. For example, a setup with no League gives
                        // competitionId 0.
                        int matchId = gameSetup.Match?.MatchId?.Id ?? 0;
                        int competitionId = gameSetup.League?.LeagueId?.Id ?? 0;

                        var game = _gameProvider.GetGame(fixtureId);
                        // Statisticians come from the game provider rather than the repository
                        // setup. A missing game, setup or list yields an empty array, so
                        // SendTestResults never receives null here.
                        var statisticians = game?.Setup?.Statisticians?.Select(ModelTranslator.Translate).ToArray()
                                            ?? Array.Empty<QuadeTra.LiveStats.PreMatchTests.Statistician>();

                        await _preMatchTestClient.SendTestResults(matchId, competitionId, appInfo, systemInformation, internetType, testsToSend, statisticians);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while sending pre-match test results for fixture {0}.", fixtureId);
                throw HubHelper.Failure(Resources
                    .ApplicationSupportHub_SendSystemChecks_Couldn_t_send_system_test_results_to_Stats_Engine, e);
            }
        }

        /// <summary>
        /// Builds report data for the first opened game's fixture, then creates a working
        /// directory, sends the report with that directory's path and deletes the directory. The
        /// directory must exist before ReportApplicationError receives its path.
        /// </summary>
        public async Task SendErrorReport(RequestMetadata requestMetadata, string errorDescription, string userEmail, ImageInfo screenshot)
        {
            try
            {
                var screenshotInfo = ModelTranslator.Translate(screenshot);
                // With several opened games, only the first one listed is attached. With none, the
                // default value is passed on to GetErrorReportData.
                var fixtureId = _gameLifecycleManager.GetOpenedGamesFixtureIds().FirstOrDefault();
                var errorReportData =
                    _errorReportDataProvider.GetErrorReportData(fixtureId, errorDescription, screenshotInfo, userEmail);
                _errorReportDataProvider.CreateErrorReportDirectory(out var resultDirectory);
                // ConfigureAwait(false) lets the directory deletion below continue without
                // returning to the captured context.
                await _applicationErrorReporter
                    .ReportApplicationError(errorReportData, resultDirectory).ConfigureAwait(false);
                _errorReportDataProvider.DeleteErrorReportDirectory();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while sending error report.");
                throw HubHelper.Failure(Resources.Couldn_t_send_error_report);
            }
        }

        public void OpenWebSite(RequestMetadata requestMetadata, string url)
        {
            try
            {
                // Accepts only absolute http or https URIs. Null, relative paths, and file or
                // other schemes all throw ArgumentException, which the catch below logs and
                // rewraps like any browser failure.
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    throw new ArgumentException("Only http and https addresses can be opened.", nameof(url));
                }

                // Passes the parsed, normalized AbsoluteUri rather than the raw input string.
                WebUtils.OpenBrowser(uri.AbsoluteUri);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while opening a web browser.");
                throw HubHelper.Failure(
                    string.Format(Resources.ApplicationSupportHub_OpenBrowser_Could_not_open_a_web_browser_with_given_url___0___,
                        url), e);
            }
        }

        public EnvironmentType GetCurrentEnvironmentType(RequestMetadata requestMetadata)
        {
            try
            {
                return _currentEnvironment.Details.Type;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while determining environment type.");
                throw HubHelper.Failure(Resources.Support_Couldn_t_determine_current_environment, e);
            }
        }

        /// <summary>
        /// A null language means "leave unchanged", so clients can update either setting alone.
        /// </summary>
        public void UpdateApplicationLanguageSettings(RequestMetadata requestMetadata,
            LanguageDto? userInterfaceLanguage,
            LanguageDto? reportsLanguage)
        {
            try
            {
                // With neither value present, the method returns before SaveConfig, so nothing is
                // written.
                if (!userInterfaceLanguage.HasValue && !reportsLanguage.HasValue)
                {
                    return;
                }

                if (userInterfaceLanguage.HasValue)
                {
                    _globalConfigManager.Configuration.UiLanguage = userInterfaceLanguage.Value;
                    // A new UI language is stored and also applied as the resource culture in the
                    // same step.
                    _resourceCultureManager.SetResourceCulture(userInterfaceLanguage.Value);
                }

                if (reportsLanguage.HasValue)
                {
                    _globalConfigManager.Configuration.ReportsLanguage = reportsLanguage.Value;
                }

                // Saved once after both optional changes, so one request causes at most one write.
                _globalConfigManager.SaveConfig();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while updating language settings.");
                throw HubHelper.Failure(Resources.Couldn_t_update_language_settings, e);
            }
        }

        public ApplicationLanguageSettings GetApplicationLanguageSettings(RequestMetadata requestMetadata)
        {
            try
            {
                return GetLanguageSettings();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get language settings.");
                throw HubHelper.Failure(Resources.Couldn_t_retrieve_language_settings, e);
            }
        }

        private ApplicationLanguageSettings GetLanguageSettings()
        {
            // LanguageSetupRequired is true while the configuration has no
            // LastConfigModificationDateUtc. Supported language lists come from application
            // metadata, and the chosen languages come from the stored configuration.
            return new ApplicationLanguageSettings
            {
                LanguageSetupRequired = !_globalConfigManager.LastConfigModificationDateUtc.HasValue,
                UserInterfaceSupportedLanguages = _applicationMetadata.GetUserInterfaceLanguages(),
                ReportsSupportedLanguages = _applicationMetadata.GetReportingLanguages(),
                UserInterfaceLanguage = _globalConfigManager.Configuration.UiLanguage,
                ReportsLanguage = _globalConfigManager.Configuration.ReportsLanguage
            };
        }

        public void OpenSupportWebSite(RequestMetadata requestMetadata)
        {
            OpenWebSite(requestMetadata, SupportWebSiteLink);
        }

        public void OpenUserManualWebSite(RequestMetadata requestMetadata)
        {
            OpenWebSite(requestMetadata, UserManualWebSiteLink);
        }

        public void ShowFileInFolder(RequestMetadata requestMetadata, string filePath)
        {
            // Double quotes are removed so the path cannot close the quoted /select argument
            // early; for example, a"b becomes ab. A null path becomes an empty one. Failures to
            // start explorer.exe are not caught here.
            var sanitizedFilePath = (filePath ?? string.Empty).Replace("\"", string.Empty);
            System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + sanitizedFilePath + "\"");
        }

        public async Task<ReleaseNotes> GetReleaseNotes(RequestMetadata requestMetadata)
        {
            // Notes are requested up to the running build version, taken from the metadata's
            // VersionInfo.
            var currentAppVersion = _applicationMetadata.VersionInfo.BuildVersion;
            ReleaseNotesCollection releaseNotesCollection = await _releaseNotesService.GetReleaseNotesTillVersion(currentAppVersion);
            releaseNotesCollection.Reverse();
            return new ReleaseNotes(releaseNotesCollection);
        }
    }
}
