using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Configuration.Reader;

/// <summary>
/// The default Configuration settable for an Environment.
/// </summary>
[ExcludeFromCodeCoverage]
[Guid("D8C55568-B3B7-4C4D-A134-B488BCBBC896")]
public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
{
    /// <summary>
    /// Both file names are joined onto the environment's storage directory, so each environment
    /// keeps its own pair of SQLite files.
    /// </summary>
    private const string EventStoreDbName = "EventStore.sqlite";
    private const string LocalDataDbName = "LocalData.sqlite";

    private readonly Dictionary<string, object> _defaultValues;

    /// <summary>
    /// Constructor of <see cref="DefaultEnvironmentConfigurationReaderBase"/>
    /// </summary>
    /// <param name="environment">The environment which will be used to get lots of configurations.</param>
    protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironmentBase environment)
    {
        var envType = environment.Details.Type;

        // Every value is computed once here, so a reader holds a fixed snapshot for its
        // environment; later changes to the environment object are not seen.
        _defaultValues = new Dictionary<string, object>
        {
            //Database
            ["EventStoreDatabaseName"] = Path.Combine(environment.StorageDirectoryPath, EventStoreDbName),
            ["LocalDataDatabaseName"] = Path.Combine(environment.StorageDirectoryPath,LocalDataDbName),
            ["LocalStoragePassword"] = ByteDecrypter.Decrypt(Key.LocalStore)
        };

        // Order matters where two methods write the same key: the later write wins.
        // AddGameConfiguration and AddSignaturesConfiguration both set
        // AutomaticSignaturesCleardownEnabled, so the last one called decides its value.
        AddGraylogConfiguration(_defaultValues);
        AddInfrastructure(_defaultValues);
        AddInstrumentation(_defaultValues);
        // This calls an abstract member from the base constructor, so a derived override runs
        // before the derived constructor body; overrides must not rely on fields that constructor
        // sets.
        AddStatsEngine(envType, _defaultValues);
        AddInVenueFeed(_defaultValues);
        AddAutoUpdaterConfiguration(envType, _defaultValues);
        AddRemoteDataStoreConfiguration(envType, _defaultValues);
        AddInstantMessagingConfiguration(_defaultValues);
        AddStatisticianNetworkConfiguration(_defaultValues);
        AddReportsStoreConfiguration(_defaultValues);
        AddWebapiConfiguration(envType, _defaultValues);
        AddPublisherConfiguration(envType, _defaultValues);
        AddHeartbeatConfiguration(_defaultValues);
        AddGameConfiguration(_defaultValues);
        AddEula(envType, _defaultValues);
        AddAuthenticationConfiguration(_defaultValues);
        AddPrematchConfiguration(_defaultValues);
        AddErrorReportsConfiguration(_defaultValues);
        AddSupportConfiguration(_defaultValues);
        AddDataPlatformConfiguration(_defaultValues);
        AddRemoteApplicationConfiguration(_defaultValues);
        AddTimeSynchronizationConfiguration(_defaultValues);
        AddSignaturesConfiguration(_defaultValues);
    }

    /// <summary>
    /// Determine whether Publishing is enabled.
    /// </summary>
    protected abstract bool GetPublishingEnabled();
    /// <summary>
    /// Determine whether Stats Engine is enabled.
    /// </summary>
    protected abstract bool GetStatsEngineEnabled();
    /// <summary>
    /// Determine the relevant Support Email.
    /// </summary>
    protected abstract string GetSupportEmail();
    /// <summary>
    /// Determine whether ReportsStore is enabled.
    /// </summary>
    protected abstract bool GetReportsStoreEnabled();
    /// <summary>
    /// Determine the AutoUpdater Service Base URL.
    /// </summary>
    protected abstract string GetAutoUpdaterServiceBaseUrl();
    /// <summary>
    /// Determine the RemoteDataStore Application Key.
    /// </summary>
    /// <param name="environmentType"></param>
    protected abstract string GetRemoteDataStoreApplicationKey(EnvironmentType environmentType);
    /// <summary>
    /// Determine the Eula content URL.
    /// </summary>
    /// <param name="envType"></param>
    protected abstract string GetEulaContentUrl(EnvironmentType envType);
    /// <summary>
    /// Determine the Eula hash URL.
    /// </summary>
    /// <param name="envType"></param>
    protected abstract string GetEulaHashUrl(EnvironmentType envType);
    /// <summary>
    /// Determine wheter Prematch Refresh is enabled.
    /// </summary>
    protected abstract bool IsPrematchRefreshEnabled();

    /// <summary>
    /// Use a default Reader Value.
    /// </summary>
    /// <param name="key">The key value.</param>
    /// <param name="defaultValue">The decfault value that will be used if the key value is
    /// not assigned a value.</param>
    /// <typeparam name="T">The Type</typeparam>
    /// <returns>The <see cref="IConfigurationReader">configuration reader</see> default value.</returns>
    public T UseDefaultReaderValue<T>(string key, T defaultValue) =>
        this.GetValueOrDefault(key, defaultValue);

    /// <summary>
    /// Try to get a value.
    /// </summary>
    /// <param name="section">The section <see cref="string"/> containing the value; it is ignored.</param>
    /// <param name="key">The key <see cref="string"/> for which you are attempting to retrieve the corresponding value.</param>
    /// <param name="value">The value for the specified key</param>
    /// <typeparam name="T">The type of the value to retrieve.</typeparam>
    /// <returns>
    /// A boolean indicating whether a value for the specified key is found.
    /// </returns>
    public bool TryGetValue<T>(string section, string key, out T value) => TryGetValue(key, out value);

    /// <summary>
    /// Try to get a value.
    /// </summary>
    /// <param name="key">The key <see cref="string"/> for which you are attempting to retrieve the corresponding value.</param>
    /// <param name="value">The value for the specified key</param>
    /// <typeparam name="T">The type of the value to retrieve.</typeparam>
    /// <returns>
    /// A boolean indicating whether a value for the specified key is found.
    /// </returns>
    public bool TryGetValue<T>(string key, out T value)
    {
        if (_defaultValues.TryGetValue(key, out var resultObject))
        {
            // The cast is a direct unbox or reference cast, not a conversion, so T must match the
            // stored type exactly. Asking for long on an int entry such as GraylogPort throws
            // InvalidCastException instead of returning false.
            value = (T)resultObject;
            return true;
        }

        // A missing key yields default(T) and false. A key that is present but stored as null,
        // such as CefRemoteDebuggingPortNumber, yields true with a null value.
        value = default;
        return false;
    }

    /// <summary>
    /// Get a value or a default value, in case of not being able to retrieve it.
    /// </summary>
    /// <param name="key">The key <see cref="string"/> for which you are attempting to retrieve the corresponding value.</param>
    /// <param name="defaultValue">The default value to return if the specified key cannot be found.</param>
    /// <typeparam name="T"></typeparam>
    /// <returns>The value corresponding to the specified key, or the default value if the value cannot be found.</returns>
    public T GetValueOrDefault<T>(string key, T defaultValue) => 
        !TryGetValue<T>(key, out var value) ? defaultValue : value;

    /// <summary>
    /// Get a value or a default value, in case of not being able to retrieve it.
    /// </summary>
    /// <param name="section">The section <see cref="string"/> containing the value; it is ignored.</param>
    /// <param name="key">The key <see cref="string"/> for which you are attempting to retrieve the corresponding value.</param>
    /// <param name="defaultValue">The default value to return if the specified key cannot be found.</param>
    /// <typeparam name="T"></typeparam>
    /// <returns>The value corresponding to the specified key, or the default value if the value cannot be found.</returns>
    public T GetValueOrDefault<T>(string section, string key, T defaultValue) =>
        GetValueOrDefault(key, defaultValue);

    private static void AddGraylogConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsGraylogEnabled"] = true;
        configStorage["GraylogHostName"] = "logging/v1/gelf";
        configStorage["GraylogPassword"] = string.Empty;
        configStorage["GraylogUserName"] = string.Empty;
        configStorage["GraylogPort"] = 443;
        configStorage["UseAuthenticatedRemoteLoggingEndpoint"] = true;
        configStorage["IsLogCachingEnabled"] = true;
        configStorage["LogCacheEntriesLimit"] = 7_000;
    }

    private static void AddInfrastructure(IDictionary<string, object> configStorage)
    {
        configStorage["WebHostPortNumber"] = 8101;
        // This stores a null value rather than leaving the key out, so TryGetValue reports it as
        // found.
        configStorage["CefRemoteDebuggingPortNumber"] = null;
        configStorage["IsBindingOnAnyNetworkInterfaceEnabled"] = false;
        // This value is a plain count of seconds, unlike most other durations here, which are
        // stored as TimeSpan.
        configStorage["PowerSupplyStatusQueryInterval"] = 10; // seconds
        configStorage["EnablePerformanceToolbar"] = false;
        configStorage["ExposeUi"] = false;
        configStorage["FallbackUiToFreePort"] = false;
        configStorage["Cors"] = new[] { "http://localhost:8089" };
    }

    private static void AddInstrumentation(IDictionary<string, object> configStorage)
    {
        configStorage["IsInstrumentationLoggingEnabled"] = false;

        configStorage["IsConsoleLoggingEnabled"] = false;
        configStorage["ConsoleLogLevel"] = LogLevel.Info;

        configStorage["IsFileLoggingEnabled"] = true;
        configStorage["FileLogLevel"] = LogLevel.Debug;

        configStorage["InfrastructureLogLevel"] = LogLevel.Info;

        configStorage["MicrosoftLogLevel"] = LogLevel.Error;

        configStorage["GraylogLogLevel"] = LogLevel.Info;
    }

    private void AddStatsEngine(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        configStorage["IsDataWareHouseLiveStreamEnabled"] = GetStatsEngineEnabled();
        configStorage["DataWareHouseRestServiceHost"] = GetDefaultDwhRestServiceAddress(envType);
        configStorage["DataWareHouseLiveStreamServiceHost"] = GetDefaultLiveStreamServiceAddress(envType);
        configStorage["DataWareHouseLiveStreamPort"] = 8000;
        configStorage["DataWareHouseLiveStreamBackupPort"] = 5522;
        configStorage["AutomaticDataWareHousePortChangeEnabled"] = false;
        // The Minutes and Seconds extension methods come from the utils library; readers of these
        // keys must ask for the type those methods return.
        configStorage["TimeBeforeConnectingToStatsEngine"] = 30.Minutes();
        configStorage["StatsEngineAuthenticationTimeout"] = 30.Seconds();
        configStorage["DataWareHousePreMatchServiceHost"] = "https://prematch.example/";
        configStorage["PrematchTestsTimeout"] = 2.Minutes();
        configStorage["PreMatchTestRunnerTimeout"] = 30.Seconds();
        configStorage["PreMatchDataClientTimeout"] = 100.Seconds();
    }

    private static void AddInVenueFeed(IDictionary<string, object> configStorage)
    {
        // The leading zero has no effect in C#; the literal is decimal 7677, not octal.
        configStorage["TvFeedListenerPort"] = 07677;
        configStorage["InVenueFeedAutoStart"] = false;
        configStorage["IsInVenueFeedEnabled"] = false;
        configStorage["InVenueFeedAccessSyncUrl"] = "https://localhost/";
        configStorage["InVenueFeedAccessLastUpdateTimeUrl"] = "https://localhost/";
    }

    /// <summary>
    /// Add Auto Updater Configuration.
    /// </summary>
    /// <param name="envType"></param>
    /// <param name="configStorage"></param>
    protected void AddAutoUpdaterConfiguration(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        configStorage["IsAutoUpdaterEnabled"] = true;
        // GetShortName is called with its default, so Test maps to "test", not "ci". For example,
        // Uat gives ".../auto-updater-runner/uat.release.json".
        configStorage["AutoUpdaterBootstrapperUrl"] = $"https://installers.example/auto-updater-runner/{envType.GetShortName()}.release.json";
        // The derived reader's URL must contain a {0} placeholder for the short name. A pattern
        // ".../{0}.release.json" with Prod becomes ".../prod.release.json". A malformed pattern
        // such as a stray brace makes string.Format throw while the reader is being built.
        configStorage["AutoUpdaterServiceBaseUrl"] = string.Format(GetAutoUpdaterServiceBaseUrl(), envType.GetShortName());
        // This is filled from the same pattern as the service URL above, so both keys always hold
        // the same string.
        configStorage["AutoUpdaterInternalServiceBaseUrl"] = string.Format(GetAutoUpdaterServiceBaseUrl(), envType.GetShortName());
    }

    /// <summary>
    /// Add Remote Data Store Configuration.
    /// </summary>
    /// <param name="envType"></param>
    /// <param name="configStorage"></param>
    protected void AddRemoteDataStoreConfiguration(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        configStorage["IsRemoteDataStoreEnabled"] = true;
        configStorage["ApplicationKey"] = GetRemoteDataStoreApplicationKey(envType);
    }

    /// <summary>
    /// Add Instant Messaging Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    protected void AddInstantMessagingConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsInstantMessagingEnabled"] = false;
        configStorage["InstantMessagingApiUrl"] = "https://localhost/";
    }

    /// <summary>
    /// Add Statistician Network Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    protected void AddStatisticianNetworkConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsStatisticianNetworkEnabled"] = false;
        configStorage["StatisticianNetworkBaseUrl"] = "https://localhost/";
        configStorage["StatisticianNetworkRegistrationUrl"] = "https://localhost/";
    }

    private static void AddRemoteApplicationConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["ForceRemoteConfigurationExpire"] = false;
        configStorage["RemoteConfigurationExpirationPeriod"] = TimeSpan.FromDays(30);
    }

    private static void AddTimeSynchronizationConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsRemoteTimeSyncEnabled"] = true;
        configStorage["IsTimeOffsetCacheEnabled"] = true;
        configStorage["MaxTimeSyncRetryTime"] = TimeSpan.FromSeconds(40);
        configStorage["TimeSyncInterval"] = TimeSpan.FromMinutes(5);
        configStorage["TimeSyncThreshold"] = TimeSpan.FromSeconds(2);
    }

    /// <summary>
    /// Add Game Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    protected void AddGameConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsPostGameEditsEnabled"] = false;
        configStorage["IsPostGameEditsAllowedOnlyWithLicense"] = false;
        configStorage["IsGameTakeoverEnabled"] = false;
        configStorage["IsReportsEnabled"] = true;
        configStorage["IsTrainingGameEnabled"] = true;
        configStorage["IsTrainingGameFromPrematchEnabled"] = false;
        configStorage["PublishTimeBeforeGameStart"] = TimeSpan.FromMinutes(30);
        configStorage["SubscribeTimeBeforeGameStart"] = TimeSpan.FromMinutes(30);
        configStorage["LastSupportedGameVersion"] = new Version(1, 10, 0);
        configStorage["AutomaticSignaturesCleardownEnabled"] = false;
    }

    /// <summary>
    /// Add Eula Configuration.
    /// </summary>
    /// <param name="envType"></param>
    /// <param name="configStorage"></param>
    protected void AddEula(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        configStorage["IsEulaSigningEnabled"] = true;
        configStorage["IsRemoteEulaEnabled"] = true;
        configStorage["EulaContentUrl"] = GetEulaContentUrl(envType);
        configStorage["EulaHashUrl"] = GetEulaHashUrl(envType);
    }

    /// <summary>
    /// Add Authentication Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    private void AddAuthenticationConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsStreamKeyAuthenticationEnabled"] = true;
        configStorage["StreamKeyAuthenticationRetryInterval"] = TimeSpan.FromSeconds(30);
        configStorage["IsUserAuthenticationEnabled"] = false;
        configStorage["UserAuthenticationAudience"] = "";
        configStorage["UserAuthenticationClientId"] = "";
        configStorage["UserAuthenticationDomain"] = "";
        configStorage["UserAuthenticationOrganization"] = "";
        configStorage["UserAuthenticationScope"] = "";
    }

    private void AddPrematchConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsPrematchRefreshEnabled"] = IsPrematchRefreshEnabled();
    }

    /// <summary>
    /// Add Error Reports Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    private void AddErrorReportsConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["ErrorReportsMaxUploadSizeInMegabytes"] = 10;
        configStorage["ErrorReportsUploadMaxRetries"] = 10;
        configStorage["ErrorReportsUploadRetryInterval"] = TimeSpan.FromSeconds(1);
    }

    /// <summary>
    /// Add Reports Store Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    private void AddReportsStoreConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsReportsStorageEnabled"] = GetReportsStoreEnabled();
        configStorage["ReportsMaxUploadSizeInMegabytes"] = 1;
        configStorage["ReportsUploadMaxRetries"] = 100;
        configStorage["ReportsUploadMaxRetryInterval"] = TimeSpan.FromSeconds(60);
        configStorage["ReportsStorageTimeout"] = TimeSpan.FromMinutes(60);
    }

    /// <summary>
    /// Add WebAPI Configuration.
    /// </summary>
    /// <param name="envType"></param>
    /// <param name="configStorage"></param>
    private void AddWebapiConfiguration(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        configStorage["WebapiUrl"] = GetWebapiUrl(envType);
        configStorage["WebapiMaxRetries"] = 2;
        configStorage["WebapiRetryInterval"] = TimeSpan.FromMilliseconds(500);
    }

    /// <summary>
    /// Add Publisher Configuration.
    /// </summary>
    /// <param name="envType"></param>
    /// <param name="configStorage"></param>
    protected void AddPublisherConfiguration(EnvironmentType envType, IDictionary<string, object> configStorage)
    {
        // Publishing and heartbeat both come from GetPublishingEnabled, so the two switch on and
        // off together.
        configStorage["IsPublisherEnabled"] = GetPublishingEnabled();
        configStorage["Source"] = GetPublisherSourceId(envType);
        configStorage["SportId"] = SportId;
        configStorage["SportApiVersion"] = SportApiVersion;
        configStorage["EventsFeedType"] = EventsFeedType;
        configStorage["SkipPlayerDataForPublisher"] = false;
    }

    /// <summary>
    /// Add Heartbeat Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    protected void AddHeartbeatConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsHeartbeatEnabled"] = GetPublishingEnabled();
        configStorage["HeartbeatExpiration"] = TimeSpan.FromSeconds(5);
        // The period is shorter than the expiration, 2 s against 5 s, so one missed beat does not
        // by itself let the heartbeat expire.
        configStorage["HeartbeatPeriod"] = TimeSpan.FromSeconds(2);
        configStorage["HeartbeatStopTimeout"] = TimeSpan.FromSeconds(5);
        configStorage["HeartbeatFeedType"] = "heartbeat";
    }

    private void AddSupportConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["AreSupportLinksEnabled"] = true;
        configStorage["SupportUrl"] = "helpdesk.example";
        configStorage["SupportEmail"] = GetSupportEmail();
        configStorage["IsLanguageSelectorEnabled"] = false;
        configStorage["IsStartupTipMessageEnabled"] = false;
    }

    /// <summary>
    /// Add Data Plataform Configuration.
    /// </summary>
    /// <param name="configStorage"></param>
    protected static void AddDataPlatformConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["IsDataPlatformSubscriberEnabled"] = false;
        configStorage["IsDataPlatformPublisherEnabled"] = false;

        configStorage["IsPulsarSubscriptionResetEnabled"] = false;
        configStorage["PulsarSubscriptionResetTimeOffset"] = TimeSpan.Zero;

        configStorage["PulsarProducerTopic"] = string.Empty;
        configStorage["PulsarConsumerTopic"] = string.Empty;
        configStorage["PulsarServiceUrl"] = string.Empty;
        configStorage["PulsarSchemaRegistryUrl"] = string.Empty;
        configStorage["PulsarConsumerSources"] = Array.Empty<string>();
    }

    private void AddSignaturesConfiguration(IDictionary<string, object> configStorage)
    {
        configStorage["AutomaticSignaturesCleardownEnabled"] = false;
    }

    /// <summary>
    /// Uat and Test share one source id, so only Prod publishes under its own id.
    /// </summary>
    private static string GetPublisherSourceId(EnvironmentType envType) => envType switch
    {
        EnvironmentType.Production => "GeniusScoresheet",
        EnvironmentType.Uat => "GeniusScoresheetTest",
        EnvironmentType.Test => "GeniusScoresheetTest",
        _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
    };

    private const int SportId = 91189;
    private const string SportApiVersion = "v1";
    private const string EventsFeedType = "events";

    /// <summary>
    /// This table is separate from GetHostNameInfix, but it follows the same pattern: an empty
    /// prefix for Prod, "uat." for Uat and "ci." for Test.
    /// </summary>
    private static string GetWebapiUrl(EnvironmentType environmentType) =>
        environmentType switch
        {
            EnvironmentType.Production => "https://api.collection.example/",
            EnvironmentType.Uat => "https://uat.api.collection.example/",
            EnvironmentType.Test => "https://ci.api.collection.example/",
            _ => throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null)
        };

    private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType) =>
        $"https://stats.{envType.GetHostNameInfix()}volleyball.example/stream/prematch/";
        
    private static string GetDefaultLiveStreamServiceAddress(EnvironmentType envType) =>
        $"stream.{envType.GetHostNameInfix(true)}volleyball.example";

    private static string GetLicensingUrl(EnvironmentType envType) =>
        $"https://license.{envType.GetHostNameInfix(false)}licensing.example/api/license/";
}
