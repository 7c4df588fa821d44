/*
 * Answers application-wide support requests from clients: application info, machine specs, opening
 * web pages, closing a game and changing languages. GetApplicationInfo builds an
 * ApplicationInfoModel on every call from the environment configuration, the application metadata,
 * the global configuration and the default ruleset through CreateGlobalRules. The global
 * configuration manager is the state these methods share: UpdateLanguageSettings writes its
 * languages and saves it, and GetApplicationInfo and GetMachineSpecs later read those languages
 * back. GetApplicationInfo, GetMachineSpecs, OpenWebSite, CloseGame and UpdateLanguageSettings
 * each catch any exception, log it and rethrow a HubHelper.Failure that carries a localized
 * message.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Hubs.Extensions;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

/// <summary>
/// SignalR creates a hub instance for each invocation, so nothing is kept in fields between calls;
/// all lasting state lives in the injected services.
/// </summary>
public sealed class ApplicationSupportHub : Hub
{
    private readonly ILogger<ApplicationSupportHub> _logger;
    /// <summary>
    /// Used only by CloseGame, to stop the in-venue feed and then close the fixture.
    /// </summary>
    private readonly GameManager _gameManager;
    /// <summary>
    /// Supplies the feature flags, support and manual URLs, environment type and league that the
    /// info and web page methods read.
    /// </summary>
    private readonly LiveStatsEnvironment<League> _environment;
    /// <summary>
    /// Read for the UI and reports languages and for machine specs, and written and saved by
    /// UpdateLanguageSettings.
    /// </summary>
    private readonly IGlobalConfigurationManager _globalConfigManager;
    private readonly ISystemInformationProvider _systemInformationProvider;
    private readonly IApplicationMetadata _applicationMetadata;
    private readonly IGameRulesetProvider _gameRulesetProvider;

    /// <summary>
    /// Every dependency comes from dependency injection and is stored without a null check.
    /// </summary>
    public ApplicationSupportHub(
        ILogger<ApplicationSupportHub> logger,
        GameManager gameManager,
        LiveStatsEnvironment<League> environment,
        IGlobalConfigurationManager globalConfigManager,
        ISystemInformationProvider systemInformationProvider,
        IApplicationMetadata applicationMetadata,
        IGameRulesetProvider gameRulesetProvider)
    {
        _logger = logger;
        _gameManager = gameManager;
        _globalConfigManager = globalConfigManager;
        _systemInformationProvider = systemInformationProvider;
        _applicationMetadata = applicationMetadata;
        _gameRulesetProvider = gameRulesetProvider;
        _environment = environment;
    }

    /// <summary>
    /// The global rules the scoring screen takes, built from a game ruleset; the servers and
    /// desktops register the default ruleset's as their fixture configuration.
    /// </summary>
    public static FixtureConfiguration CreateGlobalRules(IGameRuleset gameRuleset)
    {
        // Copies flags from the Setup, Game, Scoreboard, Foul, FreeThrow, Report and FightingFoul
        // sections of the ruleset. Some flags are read directly from Game rather than from
        // Game.Configuration. Extension methods convert the height format, court types and jump
        // ball reasons to hub types, and the report ink colours to hex strings. The no-rebound
        // window goes from seconds to milliseconds and is truncated to int, so 5 seconds is sent
        // as 5000.
        return new FixtureConfiguration
        {
            IsTeamAdvantageEnabled = gameRuleset.Setup.Configuration.IsTeamAdvantageEnabled,
            AreHomeAwayShirtNumbersUsed = gameRuleset.Setup.Configuration.AreHomeAwayShirtNumbersUsed,
            UseExternalIdForLeagueMatchId = gameRuleset.Setup.Configuration.UseExternalIdForLeagueMatchId,
            MaxRosterSize = gameRuleset.Setup.Configuration.MaxRosterSize,
            IsCaptainMandatory = gameRuleset.Setup.Configuration.IsCaptainMandatory,
            IsConferenceGameEnabled = gameRuleset.Setup.Configuration.IsConferenceGameEnabled,
            IsPlayersYearEnabled = gameRuleset.Setup.Configuration.IsPlayersYearEnabled,
            IsNeutralVenueEnabled = gameRuleset.Setup.Configuration.IsNeutralVenueEnabled,
            IsExhibitionTeamTypeEnabled = gameRuleset.Setup.Configuration.IsExhibitionTeamTypeEnabled,
            IsGameNumberMandatory = gameRuleset.Setup.Configuration.IsGameNumberMandatory,
            IsWheelchairBasketballAvailable = gameRuleset.Setup.Configuration.IsWheelchairBasketballAvailable,
            IsGenderSelectionEnabled = gameRuleset.Setup.Configuration.IsGenderSelectionEnabled,
            IsTeamRecordEnabled = gameRuleset.Setup.Configuration.IsTeamRecordEnabled,
            AreTimeoutNotificationsEnabled = gameRuleset.Game.Configuration.AreTimeoutNotificationsEnabled,
            HeightFormat = gameRuleset.Setup.Configuration.HeightFormat.ToHubHeightFormat(),
            DisplayTimeoutsRegistered = gameRuleset.Game.Configuration.DisplayTimeoutsRegistered,
            IsCommentsEnabled = gameRuleset.Game.Configuration.IsCommentsEnabled,
            IsCourtSelectionEnabled = gameRuleset.Game.Configuration.IsCourtSelectionEnabled,
            TimeBeforePeriodEndToEnableNoReboundInMilliseconds = (int)gameRuleset.Game.Configuration.TimeBeforePeriodEndToEnableNoReboundInSeconds.Seconds().TotalMilliseconds,
            IsDeadBallAfterJumpBallTeamRebound = gameRuleset.Game.IsDeadBallAfterJumpBallTeamRebound,
            IsEmptyPeriodInsertionEnabled = gameRuleset.Game.Configuration.IsEmptyPeriodInsertionEnabled,
            IsScoreboardEnabled = gameRuleset.Scoreboard.Configuration.IsScoreboardEnabled,
            DoesScoreboardViewExist = gameRuleset.Scoreboard.Configuration.DoesScoreboardViewExist,
            IsDeadBallReboundAfterShotClockViolation = gameRuleset.Game.IsDeadBallReboundAfterShotClockViolation,
            IsReselectStartersButtonAllowed = gameRuleset.Game.Configuration.IsReselectStartersButtonAllowed,
            IsNoReboundEnabled = gameRuleset.Game.IsNoReboundEnabled,
            IsWrongBasketAllowed = gameRuleset.Game.IsWrongBasketAllowed,
            ShouldMarkTimeoutsDeficiency = gameRuleset.Game.Configuration.ShouldMarkTimeoutsDeficiency,
            DefaultCourtType = gameRuleset.Game.Configuration.DefaultCourtType.ToEventCourtType(),
            JumpBallStartsGame = gameRuleset.Game.JumpBallStartsGame,
            JumpBallStartsOvertimePeriods = gameRuleset.Game.JumpBallStartsOvertimePeriods,
            AvailableCourtTypes = gameRuleset.Game.ToEventAvailableCourtTypes(),
            JumpBallSituationReasons = gameRuleset.Game.ToHubJumpBallSituationReasons(),
            JumpBallSituationReasonsTurnoverWithSteal = gameRuleset.Game.ToHubJumpBallSituationReasonsTurnoverWithSteal(),
            UseCompensationFouls = gameRuleset.Foul.Configuration.UseCompensationFouls,
            ShowFoulDescriptions = gameRuleset.Foul.Configuration.ShowFoulDescriptions,
            IsLegacyFoulTypesAvailable = gameRuleset.Foul.Configuration.IsLegacyFoulTypesAvailable,
            IsTechnicalFoulButtonVisible = gameRuleset.Foul.Configuration.IsTechnicalFoulButtonVisible,
            ShouldDisplayFoulsLimitWarning = gameRuleset.Foul.Configuration.ShouldDisplayFoulsLimitWarning,
            ShouldMarkLastFoulBeforeBonus = gameRuleset.Foul.Configuration.ShouldMarkLastFoulBeforeBonus,
            IsAssistEnabledForFreeThrow = gameRuleset.FreeThrow.Configuration.IsAssistEnabledForFreeThrow,
            ShouldResumeClockAfterFreeThrow = gameRuleset.FreeThrow.Configuration.ShouldResumeClockAfterFreeThrow,
            InkConfiguration = new InkConfiguration
            {
                RedInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.RedInk.ToHex(),
                BlueInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.BlueInk.ToHex(),
                BlackInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.BlackInk.ToHex(),
                FirstPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.FirstPeriodInk.ToHex(),
                SecondPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.SecondPeriodInk.ToHex(),
                ThirdPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.ThirdPeriodInk.ToHex(),
                FourthPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.FourthPeriodInk.ToHex(),
                OvertimePeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.OvertimePeriodsInk.ToHex()
            },
            IsFightingFoulEnabled = gameRuleset.FightingFoul.FightingFoulEnabled,
            IsReportFooterEnabled = gameRuleset.Setup.Configuration.IsReportFooterEnabled,
            IsReportInternationalNamesEnabled = gameRuleset.Setup.Configuration.IsReportInternationalNamesEnabled,
            IsPregamePlayerAsCoachSelectionEnabled = gameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled
        };
    }

    /// <summary>
    /// Builds a new snapshot on every call, with no caching, so changes to the configuration or
    /// language show up on the next request.
    /// </summary>
    public ApplicationInfoModel GetApplicationInfo(RequestMetadata requestMetadata)
    {
        try
        {
            // When LastConfigModificationDateUtc is null, meaning the global configuration has no
            // recorded change, the reports language falls back to the application default and
            // LanguageSetupRequired is true. GetUsedLanguage applies the same rule to the UI
            // language.
            ApplicationLanguageSettings languageSettings = new ApplicationLanguageSettings
            {
                IsLanguageSelectorEnabled = _environment.Configuration.IsLanguageSelectorEnabled,
                UserInterfaceLanguage = ResourcesLanguageHelper.GetUsedLanguage(_applicationMetadata, _globalConfigManager),
                ReportsLanguage = _globalConfigManager.LastConfigModificationDateUtc is null ? _applicationMetadata.DefaultLanguage : _globalConfigManager.Configuration.ReportsLanguage,
                LanguageSetupRequired = _globalConfigManager.LastConfigModificationDateUtc is null,
                UserInterfaceSupportedLanguages = _environment.ApplicationMetadata.GetUserInterfaceLanguages(),
                ReportsSupportedLanguages = _environment.ApplicationMetadata.GetReportingLanguages()
            };

            // The global rules always come from the default ruleset, never from the ruleset of a
            // particular fixture.
            var gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();

            // Language is the .NET culture name of the UI language chosen above. DateLocale
            // chooses "en-US" or "en-GB" from the default language. KnowMoreUrl is empty unless
            // support links are enabled.
            var applicationInfo = new ApplicationInfoModel
            {
                ApplicationId = _applicationMetadata.ApplicationId,
                Name = _applicationMetadata.ApplicationDisplayName,
                Language = languageSettings.UserInterfaceLanguage.ToDotNetCultureName(),
                VersionInfo = _applicationMetadata.GetVersionInformation(),
                LanguageSettings = languageSettings,
                EnvironmentType = _environment.Details.Type,
                GlobalRules = CreateGlobalRules(gameRuleset),
                ApplicationType = _environment.League.ToHubApplicationType(),
                Configuration = new ApplicationConfiguration
                {
                    IsStatisticianNetworkEnabled = _environment.Configuration.IsStatisticianNetworkEnabled,
                    IsRemoteDataStoreEnabled = _environment.Configuration.IsRemoteDataStoreEnabled,
                    IsStatsEngineEnabled = _environment.Configuration.IsDataWareHouseLiveStreamEnabled,
                    IsPublisherEnabled = _environment.Configuration.IsPublisherEnabled,
                    IsHeartbeatEnabled = _environment.Configuration.IsHeartbeatEnabled,
                    IsReportsStoreEnabled = _environment.Configuration.IsReportsStorageEnabled,
                    DateLocale = _applicationMetadata.DefaultLanguage == LanguageDto.EnglishAmerican ? "en-US" : "en-GB",
                    AreAboutLinksEnabled = _environment.Configuration.AreSupportLinksEnabled,
                    KnowMoreUrl = _environment.Configuration.AreSupportLinksEnabled ? _environment.Configuration.SupportUrl : string.Empty,
                    IsTrainingGameAvailable = _environment.Configuration.IsTrainingGameEnabled,
                    IsPostGameEditsEnabled = _environment.Configuration.IsPostGameEditsEnabled,
                    IsInVenueFeedEnabled = _environment.Configuration.IsInVenueFeedEnabled,
                    IsPrematchRefreshEnabled = _environment.Configuration.IsPrematchRefreshEnabled,
                    IsAutomaticPrematchMismatchCheckEnabled = _environment.Configuration.IsAutomaticPrematchMismatchCheckEnabled,
                    IsGrantedFixturesListingEnabled = _environment.Configuration.IsGrantedFixturesListingEnabled,
                    IsScoreboardInterfaceEnabled = _environment.Configuration.IsScoreboardInterfaceEnabled
                },
                IsSupportMode = _applicationMetadata.IsSupport,
                UserAuthenticationConfiguration = _environment.Configuration.ToAuthenticationConfigurationHubModel()
            };
            return applicationInfo;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while getting application information.");
            // The failure message is read from Resources, so its language follows the resource
            // culture last set by SetResourcesCulture.
            throw HubHelper.Failure(Resources.Support_Couldn_t_retrieve_application_information, ex);
        }
    }

    /// <summary>
    /// Combines hardware and OS details from the system information provider with the UI language
    /// from the global configuration. The two setters write different properties, so the order in
    /// which they are called does not change the result.
    /// </summary>
    public MachineSpecsViewModel GetMachineSpecs(RequestMetadata requestMetadata)
    {
        try
        {
            var machineSpecsViewModel = new MachineSpecsViewModel();
            machineSpecsViewModel.SetSystemInformation(_systemInformationProvider.GetSystemInformation());
            machineSpecsViewModel.SetGlobalConfiguration(_globalConfigManager.Configuration);

            return machineSpecsViewModel;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while getting machine specifications.");
            throw HubHelper.Failure(Resources.Support_Couldn_t_retrieve_machine_specifications, ex);
        }
    }

    /// <summary>
    /// Opens the support URL from the environment configuration; OpenWebSite applies the same
    /// checks to it as to any URL a client sends.
    /// </summary>
    public void OpenSupportWebSite(RequestMetadata requestMetadata)
    {
        OpenWebSite(requestMetadata, _environment.Configuration.SupportUrl);
    }

    public void OpenUserManualWebSite(RequestMetadata requestMetadata)
    {
        OpenWebSite(requestMetadata, _environment.Configuration.UserManualUrl);
    }

    /// <summary>
    /// Clients can call this directly with any string, so the only guard is the scheme check. The
    /// page opens with the shell's default handler on the machine that runs this process, not on
    /// the client's machine.
    /// </summary>
    public void OpenWebSite(RequestMetadata requestMetadata, string webSiteUrl)
    {
        try
        {
            // A host name without a scheme fails TryCreate as an absolute URI, and a file or
            // mailto URI fails the scheme check. Both are rejected.
            if (!Uri.TryCreate(webSiteUrl, UriKind.Absolute, out var webSiteUri)
                || (webSiteUri.Scheme != Uri.UriSchemeHttp && webSiteUri.Scheme != Uri.UriSchemeHttps))
            {
                // This exception is caught by the catch below, so the caller gets a hub failure
                // and not an ArgumentException.
                throw new ArgumentException("Only http and https addresses can be opened.", nameof(webSiteUrl));
            }

            // UseShellExecute true makes the operating system open the URL with its registered
            // handler instead of treating it as an executable path.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(webSiteUrl) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to open specified URL in browser.");
            throw HubHelper.Failure(Resources.Support_Couldn_t_open_specified_web_site, ex);
        }
    }

    public async Task CloseGame(RequestMetadata requestMetadata, string fixtureId)
    {
        try
        {
            // The token cancels after TimeoutConstants.CloseGameTimeout. The using declaration
            // disposes the source only after the awaited close has finished.
            using var cancellationSource = new CancellationTokenSource(TimeoutConstants.CloseGameTimeout);

            // Stop InVenueFeed before close the game to prevent a race condition between
            // connectionManager.OnHubDisconnectedAsync and gameManager.CloseGameAsync
            _gameManager.StopInVenueFeed();
            // The lifecycle context carries the fixture ID and the request's correlation ID. Any
            // exception from the close, including one caused by the timeout, goes to the catch
            // below.
            await _gameManager.CloseGameAsync(
                new GameLifecycleContext
                {
                    FixtureId = fixtureId,
                    CorrelationId = requestMetadata.CorrelationId
                },
                cancellationSource.Token);
        }
        catch (Exception ex)
        {
            // The fixture ID is passed as a structured log property, so failures can be filtered
            // by fixture.
            _logger.LogError(ex, "[{fixtureId}] Error while closing game.", fixtureId);
            throw HubHelper.Failure(Resources.Support_Couldn_t_close_the_game_properly, ex);
        }
    }

    /// <summary>
    /// A null argument keeps the current setting. When both are null nothing is changed or saved.
    /// </summary>
    public void UpdateLanguageSettings(RequestMetadata requestMetadata, LanguageDto? userInterfaceLanguage, LanguageDto? reportsLanguage)
    {
        try
        {
            if (userInterfaceLanguage is not null || reportsLanguage is not null)
            {
                if (userInterfaceLanguage is not null)
                {
                    _globalConfigManager.Configuration.UiLanguage = userInterfaceLanguage.Value;
                }

                if (reportsLanguage is not null)
                {
                    _globalConfigManager.Configuration.ReportsLanguage = reportsLanguage.Value;
                }

                // Only the UI language switches the resource culture; the reports language is
                // stored but leaves the hub's resource strings unchanged.
                if (userInterfaceLanguage is not null)
                {
                    ResourcesLanguageHelper.SetResourcesCulture(userInterfaceLanguage.Value);
                }

                // The save comes after the in-memory values and the culture have changed, so if
                // the save throws, those changes stay in effect for this process while the error
                // is reported.
                _globalConfigManager.SaveConfig();
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while updating language settings.");
            throw HubHelper.Failure(Resources.Couldn_t_update_language_settings, ex);
        }
    }
}
