/*
 * Answers the UI's application-level queries: language settings, a start-up configuration
 * snapshot, power supply status and machine specification. Every answer is built fresh on each
 * call from the injected environment, global configuration manager and system providers, and the
 * handler keeps no state of its own beyond those references. Language updates write into the
 * shared global configuration, save it, and only after a successful save switch the process-wide
 * default UI culture, so the order of those steps matters.
 */
using System.Collections.Generic;
using System.Globalization;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Extensions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Hubs.Extensions;
using QuadeTra.LiveStats.Utils.PowerManagement;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;

public class ApplicationSupportHandler : IApplicationSupportHandler
{
    private readonly LiveStatsEnvironment<League> _currentEnvironment;
    private readonly IGlobalConfigurationManager _globalConfigManager;
    private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;
    private readonly ISystemComplianceEvaluator _systemComplianceEvaluator;
    private readonly ISystemInformationProvider _systemInformationProvider;

    public ApplicationSupportHandler(IGlobalConfigurationManager globalConfigManager,
        LiveStatsEnvironment<League> environment, IPowerSupplyStatusProvider powerSupplyStatusProvider,
        ISystemComplianceEvaluator systemComplianceEvaluator, ISystemInformationProvider systemInformationProvider)
    {
        _globalConfigManager = globalConfigManager;
        _currentEnvironment = environment;
        _powerSupplyStatusProvider = powerSupplyStatusProvider;
        _systemComplianceEvaluator = systemComplianceEvaluator;
        _systemInformationProvider = systemInformationProvider;
    }

    /// <summary>
    /// LanguageSetupRequired is true while the global configuration has no last-modification date,
    /// so on a first run it stays true until some save records one.
    /// </summary>
    public ApplicationLanguageSettings GetApplicationLanguageSettings()
    {
        return new ApplicationLanguageSettings
        {
            LanguageSetupRequired = _globalConfigManager.LastConfigModificationDateUtc == null,
            UserInterfaceSupportedLanguages = _currentEnvironment.ApplicationMetadata.GetUserInterfaceLanguages(),
            ReportsSupportedLanguages = _currentEnvironment.ApplicationMetadata.GetReportingLanguages(),
            UserInterfaceLanguage = _globalConfigManager.Configuration.UiLanguage,
            ReportsLanguage = _globalConfigManager.Configuration.ReportsLanguage
        };
    }

    /// <summary>
    /// A null argument leaves that language unchanged. When both are null the method returns before
    /// saving anything. When either is given, the configuration is written and saved exactly once.
    /// </summary>
    public void UpdateApplicationLanguageSettings(LanguageDto? userInterfaceLanguage, LanguageDto? reportsLanguage)
    {
        if (userInterfaceLanguage is null && reportsLanguage is null)
            return;

        if (userInterfaceLanguage.HasValue)
            _globalConfigManager.Configuration.UiLanguage = userInterfaceLanguage.Value;

        if (reportsLanguage.HasValue)
            _globalConfigManager.Configuration.ReportsLanguage = reportsLanguage.Value;

        // The culture is switched only when SaveConfig reports success and a UI language was
        // passed. A reports-only change, or a failed save, leaves the current default UI culture
        // as it is.
        if (!_globalConfigManager.SaveConfig() || userInterfaceLanguage is null)
            return;

        // DefaultThreadCurrentUICulture sets the UI culture for threads that have not set their
        // own, so the new language reaches later work rather than the thread already running.
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo(userInterfaceLanguage.Value.ToDotNetCultureName());
    }

    /// <summary>
    /// The snapshot is rebuilt on every call. IsDesktopBuild is the negation of IsServer.
    /// IsStatsEngineEnabled and IsGameTakeoverEnabled both read IsDataWareHouseLiveStreamEnabled,
    /// so they always match. AvailableCountries is always sent as an empty list.
    /// </summary>
    public ApplicationLoadConfig GetApplicationLoadConfig()
    {
        return new ApplicationLoadConfig
        {
            EnvironmentType = _currentEnvironment.Details.Type,
            IsDesktopBuild = !_currentEnvironment.ApplicationMetadata.IsServer,
            League = _currentEnvironment.League.Translate<UiAggregation.Games.Models.Ruleset.VolleyballLeague>(),
            ApplicationId = _currentEnvironment.ApplicationMetadata.ApplicationId,
            ApplicationDisplayName = _currentEnvironment.ApplicationMetadata.ApplicationDisplayName,
            SupportEmail = _currentEnvironment.Configuration.SupportEmail,
            SupportUrl = _currentEnvironment.Configuration.SupportUrl,
            IsRemoteDataStoreEnabled = _currentEnvironment.Configuration.IsRemoteDataStoreEnabled,
            IsReportsStoreEnabled = _currentEnvironment.Configuration.IsReportsStorageEnabled,
            IsStatsEngineEnabled = _currentEnvironment.Configuration.IsDataWareHouseLiveStreamEnabled,
            IsPublisherEnabled = _currentEnvironment.Configuration.IsPublisherEnabled,
            IsHeartbeatEnabled = _currentEnvironment.Configuration.IsHeartbeatEnabled,
            IsGameTakeoverEnabled = _currentEnvironment.Configuration.IsDataWareHouseLiveStreamEnabled,
            IsPostGameEditsEnabled = _currentEnvironment.Configuration.IsPostGameEditsEnabled,
            IsSupportMode = _currentEnvironment.ApplicationMetadata.IsSupport,
            VersionInfo = _currentEnvironment.ApplicationMetadata.GetVersionInformation(),
            IsPrematchRefreshEnabled = _currentEnvironment.Configuration.IsPrematchRefreshEnabled,
            AvailableCountries = new List<string>(),
            LastSupportedGameVersion = _currentEnvironment.Configuration.LastSupportedGameVersion
        };
    }

    public PowerSupplyStatus GetPowerSupplyStatus()
    {
        // When the provider has no status yet, a default-constructed PowerSupplyStatus is
        // returned, so callers never receive null.
        return _powerSupplyStatusProvider.Status?.ToCoreModel() ?? new PowerSupplyStatus();
    }

    public MachineSpecification GetMachineSpecification()
    {
        // A new builder is created per call and given the current system information and global
        // configuration before GetMachineSpecification produces the result.
        return new MachineSpecificationBuilder(_systemComplianceEvaluator)
            .SetSystemInformation(_systemInformationProvider.GetSystemInformation())
            .SetGlobalConfiguration(_globalConfigManager.Configuration)
            .GetMachineSpecification();
    }
}
