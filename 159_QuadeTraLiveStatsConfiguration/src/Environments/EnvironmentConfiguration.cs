/*
 * Holds the application's environment settings in one mutable object whose public properties
 * mostly have private setters, so they change only through Load, the Set and Use methods, or the
 * three properties with public setters. Load pulls each value from an IConfigurationReader and
 * passes the property's current value as the fallback. Save writes the same keys back through an
 * IConfigurationWriter, so a Load followed by a Save keeps the settings. GetAllConfigurationValues
 * uses reflection to turn the declared public properties into a name-to-text map, masking the
 * hidden ones. GetDefaultValueOnlyPropertyKeys reports the attribute-marked settings, and
 * GetMissingConfigurationKeys reports required hosts that are blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using static QuadeTra.Constants.Sports;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration.Attributes;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Utilities;

namespace QuadeTra.LiveStats.Configuration.Environments;

/// <summary>
/// The empty constructor leaves every property at its CLR default: zero, false, null or
/// TimeSpan.Zero. Those defaults are the fallbacks the first Load hands to the reader for any key
/// it lacks. Load, Save and GetAllConfigurationValues are virtual, so derived configurations can
/// extend them. The reflective helpers, however, are called with typeof(EnvironmentConfiguration),
/// so they see only the properties declared on this class.
/// </summary>
[ExcludeFromCodeCoverage]
public class EnvironmentConfiguration
{
    /// <summary>
    /// Port chosen at run time. Save never writes it, and Load resets it to null, so it lasts only
    /// until the next Load. Null means no override is active, and GetAllConfigurationValues lists
    /// the field only while it holds a value.
    /// </summary>
    private int? _webHostPortNumberOverride;

    /// <summary>
    /// Port read from configuration and persisted by Save. Callers that need the port actually in
    /// effect should use GetWebHostPort, which prefers the run-time override when one exists.
    /// </summary>
    public int WebHostPortNumber { get; private set; }

    /// <summary>
    /// Stores null instead of a port equal to the configured one, so the override is non-null only
    /// when it really differs. For example, with WebHostPortNumber 5000, UseWebHostPortNumber(5000)
    /// leaves no override and GetWebHostPort returns 5000. UseWebHostPortNumber(5001) makes
    /// GetWebHostPort return 5001 until the next Load clears it.
    /// </summary>
    public void UseWebHostPortNumber(int port)
    {
        _webHostPortNumberOverride = port == WebHostPortNumber ? null : port;
    }

    /// <summary>
    /// Effective port: the override when one is set, otherwise the configured value. With no
    /// override and no loaded value this is 0, the constructor default.
    /// </summary>
    public int GetWebHostPort() => _webHostPortNumberOverride ?? WebHostPortNumber;

    /// <summary>
    /// Load's fallback for this flag is the literal true, not its current value. A configuration
    /// without the key therefore yields true after every Load, even if the flag was false before.
    /// </summary>
    public bool FallbackUiToFreePort { get; private set; }
    /// <summary>
    /// Array of origins. GetAllConfigurationValues renders it as the entries joined by commas when
    /// it has any, because the generic reflective text of an array is only its type name.
    /// </summary>
    public string[] Cors { get; private set; }

    public bool ExposeUi { get; private set; }

    /// <summary>
    /// Nullable, so having no debugging port is a distinct state from port 0. Its current value,
    /// null or not, is what Load offers the reader as the fallback.
    /// </summary>
    public int? CefRemoteDebuggingPortNumber { get; private set; }

    public bool IsBindingOnAnyNetworkInterfaceEnabled { get; private set; }

    /// <summary>
    /// Persisted as a whole number of seconds rather than as a TimeSpan. Load converts from seconds
    /// and Save converts to seconds, so any fraction of a second is dropped on each round trip.
    /// </summary>
    public TimeSpan PowerSupplyStatusQueryInterval { get; private set; }

    /// <summary>
    /// Read and written as a TimeSpan directly, unlike PowerSupplyStatusQueryInterval, which goes
    /// through an integer count of seconds.
    /// </summary>
    public TimeSpan PrematchTestsTimeout { get; private set; }

    public string EventStoreDatabaseName { get; private set; }

    public string LocalDataDatabaseName { get; private set; }

    /// <summary>
    /// HiddenConfiguration affects only GetAllConfigurationValues, which shows *** in place of the
    /// value. Load and Save read and write this property through the same calls as every other key.
    /// </summary>
    [HiddenConfiguration] public string LocalStoragePassword { get; private set; }

    public bool EnablePerformanceToolbar { get; private set; }

    public bool IsInstrumentationLoggingEnabled { get; private set; }

    public string StatsDHostName { get; private set; }

    public int StatsDPort { get; private set; }

    public string InfluxDbHostName { get; private set; }

    public string InfluxDbDatabase { get; private set; }
    public string InfluxDbUserName { get; private set; }
    /// <summary>
    /// Also marked HiddenConfiguration, so the configuration dump shows *** for it while Save still
    /// writes the actual value.
    /// </summary>
    [HiddenConfiguration] public string InfluxDbPassword { get; private set; }

    public LogLevel FileLogLevel { get; private set; }

    public LogLevel InfrastructureLogLevel { get; private set; }

    public LogLevel MicrosoftLogLevel { get; private set; }

    public bool IsFileLoggingEnabled { get; private set; }

    public bool IsConsoleLoggingEnabled { get; private set; }

    public bool IsLogCachingEnabled { get; private set; }

    public bool UseAuthenticatedRemoteLoggingEndpoint { get; private set; }

    /// <summary>
    /// Nullable, so a configuration with no cache limit is distinguishable from a limit of zero.
    /// </summary>
    public int? LogCacheEntriesLimit { get; private set; }

    public LogLevel ConsoleLogLevel { get; private set; }

    public bool IsGraylogEnabled { get; private set; }

    public LogLevel GraylogLogLevel { get; private set; }
    public string GraylogHostName { get; private set; }
    public int GraylogPort { get; private set; }
    public string GraylogUserName { get; private set; }
    [HiddenConfiguration] public string GraylogPassword { get; private set; }

    /// <summary>
    /// The Graylog setters treat null as "keep the current value". SetGraylogHostName(null) leaves
    /// the host unchanged, while any non-null string, including an empty one, replaces it. These
    /// changes stay in memory until Save is called, and the next Load replaces them with the stored
    /// values, keeping them only as fallbacks.
    /// </summary>
    public void SetGraylogHostName(string graylogHostName)
    {
        GraylogHostName = graylogHostName ?? GraylogHostName;
    }

    /// <summary>
    /// A null port keeps the existing value. Any int, including 0 or a negative number, overwrites
    /// it without a range check.
    /// </summary>
    public void SetGraylogPort(int? graylogPort)
    {
        GraylogPort = graylogPort ?? GraylogPort;
    }

    /// <summary>
    /// Same null-keeps-current rule as the other Graylog setters. Passing an empty string clears
    /// the user name, because only null is ignored.
    /// </summary>
    public void SetGraylogUserName(string graylogUserName)
    {
        GraylogUserName = graylogUserName ?? GraylogUserName;
    }

    /// <summary>
    /// Null keeps the stored password. Any other string replaces it, and it appears as *** in
    /// GetAllConfigurationValues because the property is hidden.
    /// </summary>
    public void SetGraylogPassword(string graylogPassword)
    {
        GraylogPassword = graylogPassword ?? GraylogPassword;
    }

    /// <summary>
    /// Takes a plain bool rather than bool?, so unlike the other Set methods it always overwrites
    /// the flag and has no "leave unchanged" case.
    /// </summary>
    public void SetIsGraylogEnabled(bool isGraylogEnabled)
    {
        IsGraylogEnabled = isGraylogEnabled;
    }

    public bool IsDataWareHouseLiveStreamEnabled { get; private set; }

    /// <summary>
    /// A TimeSpan read and written directly. Before the first Load it is TimeSpan.Zero.
    /// </summary>
    public TimeSpan TimeBeforeConnectingToStatsEngine { get; private set; }

    public string DataWareHouseLiveStreamServiceHost { get; private set; }

    /// <summary>
    /// One of three properties with a public setter, along with DataWareHouseMatchesApiUrl and
    /// TvFeedListenerPort. Any caller can assign it directly. Save persists whatever was assigned,
    /// and the next Load overwrites it with the stored value.
    /// </summary>
    public int DataWareHouseLiveStreamPort { get; set; }

    /// <summary>
    /// Plain int with no range check here. It is loaded and saved independently of
    /// DataWareHouseLiveStreamPort.
    /// </summary>
    public int DataWareHouseLiveStreamBackupPort { get; private set; }

    /// <summary>
    /// Required setting: GetMissingConfigurationKeys reports it when it is null, empty or
    /// whitespace.
    /// </summary>
    public string DataWareHouseRestServiceHost { get; private set; }

    public string DataWareHousePreMatchServiceHost { get; private set; }

    /// <summary>
    /// Publicly settable, like DataWareHouseLiveStreamPort. Direct assignments last until the next
    /// Load and are written by Save.
    /// </summary>
    public string DataWareHouseMatchesApiUrl { get; set; }
    public string WebcastUrl { get; private set; }
    public string ReleaseNotesServiceUrl { get; private set; }

    public bool IsStatisticianNetworkEnabled { get; private set; }

    public string StatisticianNetworkBaseUrl { get; private set; }
    public string StatisticianNetworkRegistrationUrl { get; private set; }

    /// <summary>
    /// A TimeSpan setting that defaults to TimeSpan.Zero until loaded, like the other timeouts
    /// declared next to it.
    /// </summary>
    public TimeSpan StatsEngineAuthenticationTimeout { get; private set; }

    public TimeSpan PreMatchTestRunnerTimeout { get; private set; }

    public TimeSpan PreMatchDataClientTimeout { get; private set; }

    public bool AutomaticDataWareHousePortChangeEnabled { get; private set; }

    /// <summary>
    /// Nullable parameter: null leaves the flag as it is, while true or false overwrite it. For
    /// example, SetAutomaticDataWareHousePortChangeEnabled(null) after a Load that set true keeps
    /// true. The other bool? Set methods follow the same pattern.
    /// </summary>
    public void SetAutomaticDataWareHousePortChangeEnabled(bool? isEnabled)
    {
        AutomaticDataWareHousePortChangeEnabled = isEnabled ?? AutomaticDataWareHousePortChangeEnabled;
    }

    public bool IsAutoUpdaterEnabled { get; private set; }

    public string AutoUpdaterServiceBaseUrl { get; private set; }
    public string AutoUpdaterInternalServiceBaseUrl { get; private set; }
    public string AutoUpdaterBootstrapperUrl { get; private set; }

    public bool IsInVenueFeedEnabled { get; private set; }

    /// <summary>
    /// Publicly settable port, the third property without a private setter. Its value is persisted
    /// by Save like the rest.
    /// </summary>
    public int TvFeedListenerPort { get; set; }

    public bool InVenueFeedAutoStart { get; private set; }

    public string InVenueFeedAccessSyncUrl { get; private set; }
    public string InVenueFeedAccessLastUpdateTimeUrl { get; private set; }

    public string WebapiUrl { get; private set; }

    public int WebapiMaxRetries { get; private set; }

    public TimeSpan WebapiRetryInterval { get; private set; }

    public bool IsPrematchRefreshEnabled { get; private set; }

    public bool IsAutomaticPrematchMismatchCheckEnabled { get; private set; }

    /// <summary>
    /// Null keeps the current flag, so callers can pass an optional value straight through without
    /// first checking for null.
    /// </summary>
    public void SetIsPrematchRefreshEnabled(bool? isEnabled)
    {
        IsPrematchRefreshEnabled = isEnabled ?? IsPrematchRefreshEnabled;
    }

    public bool IsGrantedFixturesListingEnabled { get; private set; }

    public TimeSpan PublishTimeBeforeGameStart { get; private set; }

    public TimeSpan SubscribeTimeBeforeGameStart { get; private set; }

    /// <summary>
    /// Plain int read and written under its own name in the same group as the publisher and
    /// heartbeat settings. Before a Load it is 0.
    /// </summary>
    public int SportId { get; private set; }

    public bool IsRemoteDataStoreEnabled { get; private set; }
    [HiddenConfiguration] public string ApplicationKey { get; private set; }

    /// <summary>
    /// Null keeps the stored key, and any other string replaces it. The property is hidden, so the
    /// dump shows *** instead of it.
    /// </summary>
    public void SetApplicationKey(string applicationKey)
    {
        ApplicationKey = applicationKey ?? ApplicationKey;
    }

    /// <summary>
    /// Null leaves the remote data store flag untouched, matching the other bool? setters.
    /// </summary>
    public void SetIsRemoteDataStoreEnabled(bool? isEnabled)
    {
        IsRemoteDataStoreEnabled = isEnabled ?? IsRemoteDataStoreEnabled;
    }

    public bool IsPublisherEnabled { get; private set; }

    public bool IsHeartbeatEnabled { get; private set; }
    public TimeSpan HeartbeatPeriod { get; private set; }
    public TimeSpan HeartbeatExpiration { get; private set; }
    public TimeSpan HeartbeatStopTimeout { get; private set; }
    public string Source { get; private set; }
    public string SportApiVersion { get; private set; }
    public string EventsFeedType { get; private set; }
    public string HeartbeatFeedType { get; private set; }
    public bool SkipPlayerDataForPublisher { get; private set; }

    /// <summary>
    /// True when at least one of the three data-platform flags is set. For example, subscriber
    /// false, publisher true and heartbeat false yields true. The result is computed from the flags
    /// on each call, so it reflects later Loads without extra bookkeeping.
    /// </summary>
    public bool IsDataPlatformEnabled() =>
        IsDataPlatformSubscriberEnabled || IsDataPlatformPublisherEnabled || IsDataPlatformHeartbeatEnabled;

    public bool IsDataPlatformSubscriberEnabled { get; private set; }

    public bool IsDataPlatformPublisherEnabled { get; private set; }

    public bool IsDataPlatformHeartbeatEnabled { get; private set; }

    public bool IsPulsarSubscriptionResetEnabled { get; private set; }

    /// <summary>
    /// A TimeSpan read and written directly, without the seconds conversion used for
    /// PowerSupplyStatusQueryInterval.
    /// </summary>
    public TimeSpan PulsarSubscriptionResetTimeOffset { get; private set; }

    public string PulsarServiceUrl { get; private set; }

    public string PulsarConsumerTopic { get; private set; }

    public string PulsarProducerTopic { get; private set; }

    public string PulsarHeartbeatTopic { get; private set; }

    public string PulsarSchemaRegistryUrl { get; private set; }

    /// <summary>
    /// String array read and written whole. Unlike Cors, GetAllConfigurationValues gets no special
    /// joining step for it.
    /// </summary>
    public string[] PulsarConsumerSources { get; private set; }

    public bool IsPulsarClientLoggingEnabled { get; private set; }

    /// <summary>
    /// Nullable timeout. Null is distinct from TimeSpan.Zero, and Load passes the current nullable
    /// value to the reader as the fallback, as it does for the two timeouts below.
    /// </summary>
    public TimeSpan? PulsarOperationTimeout { get; private set; }

    public TimeSpan? PulsarMessageSendTimeout { get; private set; }

    public TimeSpan? PulsarHeartbeatSendTimeout { get; private set; }

    public bool IsScoreboardInterfaceEnabled { get; private set; }

    public string ZalvimexCloudUrl { get; private set; }

    public int ZalvimexPortNumber { get; private set; }

    public string ZalvimexLocalUrl { get; private set; }

    public int ZalvimexDelay { get; private set; }

    public int ZalvimexChannel { get; private set; }

    /// <summary>
    /// A TimeSpan setting, while the Zalvimex values above it are plain ints and strings. Each is
    /// read and written under its own property name.
    /// </summary>
    public TimeSpan ZalvimexClockJumpThreshold { get; private set; }

    public string ScoreConnectUrl { get; private set; }

    public string ScoreConnectInstallerUrl { get; private set; }

    /// <summary>
    /// Plain int, read and written directly. Before a Load it is 0.
    /// </summary>
    public int ScoreConnectRetryStartServiceWaitTime { get; private set; }

    public int ScoreConnectRetryStartServiceTimes { get; private set; }

    /// <summary>
    /// Null keeps the current scoreboard interface flag, and a value overwrites it.
    /// </summary>
    public void SetIsScoreboardInterfaceEnabled(bool? isEnabled)
    {
        IsScoreboardInterfaceEnabled = isEnabled ?? IsScoreboardInterfaceEnabled;
    }

    public bool IsReportsEnabled { get; private set; }

    public bool IsEulaSigningEnabled { get; private set; }

    public bool IsRemoteEulaEnabled { get; private set; }
    public string EulaContentUrl { get; private set; }
    public string EulaHashUrl { get; private set; }

    public bool IsGameTakeoverEnabled { get; private set; }

    public bool IsPostGameEditsEnabled { get; private set; }

    public bool IsPostGameEditsAllowedOnlyWithLicense { get; private set; }

    public bool IsTrainingGameEnabled { get; private set; }
    public bool IsTrainingGameFromPrematchEnabled { get; private set; }

    /// <summary>
    /// A System.Version. The configuration dump shows it through Version.ToString, and a null
    /// version gives a null entry.
    /// </summary>
    public Version LastSupportedGameVersion { get; private set; }

    public bool IsRefereeSignOffEnabled { get; private set; }

    /// <summary>
    /// UseDefaultValue makes GetDefaultValueOnlyPropertyKeys report this property, together with
    /// the attribute's Section. Load and Save still read and write it like any other key.
    /// </summary>
    [UseDefaultValue]
    public bool ForceRemoteConfigurationExpire { get; private set; }

    /// <summary>
    /// Nullable, so "no expiration period" is distinct from a zero-length period.
    /// </summary>
    public TimeSpan? RemoteConfigurationExpirationPeriod { get; private set; }

    public bool IsInstantMessagingEnabled { get; private set; }

    public string InstantMessagingApiUrl { get; private set; }

    public bool IsStreamKeyAuthenticationEnabled { get; private set; }

    public TimeSpan StreamKeyAuthenticationRetryInterval { get; private set; }

    public bool IsUserAuthenticationEnabled { get; private set; }
    public string UserAuthenticationAudience { get; private set; }
    public string UserAuthenticationClientId { get; private set; }
    public string UserAuthenticationDomain { get; private set; }
    public string UserAuthenticationTokenExchangeDomain { get; private set; }
    public string UserAuthenticationLoginOutcomeUrl { get; private set; }
    public string UserAuthenticationOrganization { get; private set; }
    public string UserAuthenticationScope { get; private set; }

    /// <summary>
    /// Plain int with no bounds enforced in this class. Zero or negative values load and save
    /// unchanged.
    /// </summary>
    public int ErrorReportsMaxUploadSizeInMegabytes { get; private set; }

    public int ErrorReportsUploadMaxRetries { get; private set; }

    public TimeSpan ErrorReportsUploadRetryInterval { get; private set; }

    public bool IsLanguageSelectorEnabled { get; private set; }

    public bool IsStartupTipMessageEnabled { get; private set; }

    public bool AreSupportLinksEnabled { get; private set; }
    public string SupportUrl { get; private set; }
    public string UserManualUrl { get; private set; }
    public string SupportEmail { get; private set; }

    public bool IsReportsStorageEnabled { get; private set; }

    public TimeSpan ReportsStorageTimeout { get; private set; }

    public int ReportsMaxUploadSizeInMegabytes { get; private set; }

    public int ReportsUploadMaxRetries { get; private set; }

    public TimeSpan ReportsUploadMaxRetryInterval { get; private set; }

    /// <summary>
    /// Null keeps the current reports storage flag, and true or false overwrite it.
    /// </summary>
    public void SetIsReportsStorageEnabled(bool? isEnabled)
    {
        IsReportsStorageEnabled = isEnabled ?? IsReportsStorageEnabled;
    }

    public bool IsRemoteTimeSyncEnabled { get; private set; }

    public bool IsTimeOffsetCacheEnabled { get; private set; }

    public TimeSpan MaxTimeSyncRetryTime { get; private set; }

    public TimeSpan TimeSyncInterval { get; private set; }

    public TimeSpan TimeSyncThreshold { get; private set; }

    public bool AutomaticSignaturesCleardownEnabled { get; private set; }

    public bool IsStatisticianIdentityPersisted { get; private set; }

    /// <summary>
    /// Reads each setting from the reader, passing the property's current value as the default
    /// argument. Before the first Load that value is the constructor default. Four early keys are
    /// string literals and the rest use nameof. Save uses nameof throughout, so each literal must
    /// keep matching its property name for a saved value to be read back. Overrides should call
    /// this base method so these keys still load.
    /// </summary>
    public virtual void Load(IConfigurationReader reader)
    {
        // Cleared first because the override is run-time only. After a reload, GetWebHostPort
        // returns the freshly loaded port until UseWebHostPortNumber is called again.
        _webHostPortNumberOverride = null; // not persisted or loaded  
        // The fallback is the current configured port. A key missing from the reader therefore
        // leaves WebHostPortNumber as it was, or 0 on a first Load.
        WebHostPortNumber = reader.GetValueOrDefault("WebHostPortNumber", WebHostPortNumber);
        // The fallback here is true rather than FallbackUiToFreePort, so an earlier false is not
        // carried over when the key is absent.
        FallbackUiToFreePort = reader.GetValueOrDefault("FallbackUiToFreePort", true);
        // Literal key. It must stay equal to the name Save writes with nameof(Cors), or saved
        // origins will not load back.
        Cors = reader.GetValueOrDefault("Cors", Cors);
        ExposeUi = reader.GetValueOrDefault("ExposeUi", ExposeUi);
        EventStoreDatabaseName = reader.GetValueOrDefault(nameof(EventStoreDatabaseName), EventStoreDatabaseName);
        LocalDataDatabaseName = reader.GetValueOrDefault(nameof(LocalDataDatabaseName), LocalDataDatabaseName);
        LocalStoragePassword = reader.GetValueOrDefault(nameof(LocalStoragePassword), LocalStoragePassword);
        // Read as an int number of seconds and converted back to a TimeSpan by the Seconds
        // extension. The fallback is truncated by the (int) cast: a current interval of 90.7
        // seconds is offered as 90, so fractions never survive a reload.
        PowerSupplyStatusQueryInterval = reader.GetValueOrDefault(nameof(PowerSupplyStatusQueryInterval), (int)PowerSupplyStatusQueryInterval.TotalSeconds).Seconds();
        PrematchTestsTimeout = reader.GetValueOrDefault(nameof(PrematchTestsTimeout), PrematchTestsTimeout);
        IsAutoUpdaterEnabled = reader.GetValueOrDefault(nameof(IsAutoUpdaterEnabled), IsAutoUpdaterEnabled);
        AutoUpdaterServiceBaseUrl = reader.GetValueOrDefault(nameof(AutoUpdaterServiceBaseUrl), AutoUpdaterServiceBaseUrl);
        AutoUpdaterInternalServiceBaseUrl = reader.GetValueOrDefault(nameof(AutoUpdaterInternalServiceBaseUrl), AutoUpdaterInternalServiceBaseUrl);
        AutoUpdaterBootstrapperUrl = reader.GetValueOrDefault(nameof(AutoUpdaterBootstrapperUrl), AutoUpdaterBootstrapperUrl);
        EnablePerformanceToolbar = reader.GetValueOrDefault(nameof(EnablePerformanceToolbar), EnablePerformanceToolbar);
        IsInstrumentationLoggingEnabled = reader.GetValueOrDefault(nameof(IsInstrumentationLoggingEnabled), IsInstrumentationLoggingEnabled);
        StatsDHostName = reader.GetValueOrDefault(nameof(StatsDHostName), StatsDHostName);
        StatsDPort = reader.GetValueOrDefault(nameof(StatsDPort), StatsDPort);
        InfluxDbHostName = reader.GetValueOrDefault(nameof(InfluxDbHostName), InfluxDbHostName);
        InfluxDbDatabase = reader.GetValueOrDefault(nameof(InfluxDbDatabase), InfluxDbDatabase);
        InfluxDbUserName = reader.GetValueOrDefault(nameof(InfluxDbUserName), InfluxDbUserName);
        InfluxDbPassword = reader.GetValueOrDefault(nameof(InfluxDbPassword), InfluxDbPassword);
        
        // Values read here replace anything set earlier through the Graylog Set methods. Those
        // earlier values serve only as the fallbacks passed to the reader.
        IsGraylogEnabled = reader.GetValueOrDefault(nameof(IsGraylogEnabled), IsGraylogEnabled);
        GraylogLogLevel = reader.GetValueOrDefault(nameof(GraylogLogLevel), GraylogLogLevel);
        GraylogHostName = reader.GetValueOrDefault(nameof(GraylogHostName), GraylogHostName);
        GraylogPort = reader.GetValueOrDefault(nameof(GraylogPort), GraylogPort);
        GraylogUserName = reader.GetValueOrDefault(nameof(GraylogUserName), GraylogUserName);
        GraylogPassword = reader.GetValueOrDefault(nameof(GraylogPassword), GraylogPassword);

        IsFileLoggingEnabled = reader.GetValueOrDefault(nameof(IsFileLoggingEnabled), IsFileLoggingEnabled);
        FileLogLevel = reader.GetValueOrDefault(nameof(FileLogLevel), FileLogLevel);
        InfrastructureLogLevel = reader.GetValueOrDefault(nameof(InfrastructureLogLevel), InfrastructureLogLevel);
        MicrosoftLogLevel = reader.GetValueOrDefault(nameof(MicrosoftLogLevel), MicrosoftLogLevel);
        IsConsoleLoggingEnabled = reader.GetValueOrDefault(nameof(IsConsoleLoggingEnabled), IsConsoleLoggingEnabled);
        ConsoleLogLevel = reader.GetValueOrDefault(nameof(ConsoleLogLevel), ConsoleLogLevel);
        IsLogCachingEnabled = reader.GetValueOrDefault(nameof(IsLogCachingEnabled), IsLogCachingEnabled);
        // Nullable int read with the current nullable value as its fallback.
        LogCacheEntriesLimit = reader.GetValueOrDefault(nameof(LogCacheEntriesLimit), LogCacheEntriesLimit);
        UseAuthenticatedRemoteLoggingEndpoint = reader.GetValueOrDefault(nameof(UseAuthenticatedRemoteLoggingEndpoint), UseAuthenticatedRemoteLoggingEndpoint);

        // This group includes DataWareHouseLiveStreamServiceHost and DataWareHouseRestServiceHost,
        // the two settings GetMissingConfigurationKeys checks after loading.
        IsDataWareHouseLiveStreamEnabled = reader.GetValueOrDefault(nameof(IsDataWareHouseLiveStreamEnabled), IsDataWareHouseLiveStreamEnabled);
        DataWareHouseLiveStreamServiceHost = reader.GetValueOrDefault(nameof(DataWareHouseLiveStreamServiceHost), DataWareHouseLiveStreamServiceHost);
        // Loaded even though the property also has a public setter. A value assigned directly
        // before this call becomes the fallback passed to the reader.
        DataWareHouseLiveStreamPort = reader.GetValueOrDefault(nameof(DataWareHouseLiveStreamPort), DataWareHouseLiveStreamPort);
        DataWareHouseLiveStreamBackupPort = reader.GetValueOrDefault(nameof(DataWareHouseLiveStreamBackupPort), DataWareHouseLiveStreamBackupPort);
        DataWareHouseRestServiceHost = reader.GetValueOrDefault(nameof(DataWareHouseRestServiceHost), DataWareHouseRestServiceHost);
        DataWareHousePreMatchServiceHost = reader.GetValueOrDefault(nameof(DataWareHousePreMatchServiceHost), DataWareHousePreMatchServiceHost);
        TimeBeforeConnectingToStatsEngine = reader.GetValueOrDefault(nameof(TimeBeforeConnectingToStatsEngine), TimeBeforeConnectingToStatsEngine);
        DataWareHouseMatchesApiUrl = reader.GetValueOrDefault(nameof(DataWareHouseMatchesApiUrl), DataWareHouseMatchesApiUrl);
        WebcastUrl = reader.GetValueOrDefault(nameof(WebcastUrl), WebcastUrl);
        ReleaseNotesServiceUrl = reader.GetValueOrDefault(nameof(ReleaseNotesServiceUrl), ReleaseNotesServiceUrl);

        StatisticianNetworkBaseUrl = reader.GetValueOrDefault(nameof(StatisticianNetworkBaseUrl), StatisticianNetworkBaseUrl);
        StatisticianNetworkRegistrationUrl = reader.GetValueOrDefault(nameof(StatisticianNetworkRegistrationUrl), StatisticianNetworkRegistrationUrl);
        IsStatisticianNetworkEnabled = reader.GetValueOrDefault(nameof(IsStatisticianNetworkEnabled), IsStatisticianNetworkEnabled);

        StatsEngineAuthenticationTimeout = reader.GetValueOrDefault(nameof(StatsEngineAuthenticationTimeout), StatsEngineAuthenticationTimeout);
        PreMatchTestRunnerTimeout = reader.GetValueOrDefault(nameof(PreMatchTestRunnerTimeout), PreMatchTestRunnerTimeout);
        PreMatchDataClientTimeout = reader.GetValueOrDefault(nameof(PreMatchDataClientTimeout), PreMatchDataClientTimeout);

        AutomaticDataWareHousePortChangeEnabled = reader.GetValueOrDefault(nameof(AutomaticDataWareHousePortChangeEnabled), AutomaticDataWareHousePortChangeEnabled);
        // Nullable port, passed to the reader with its current value, possibly null, as the
        // fallback.
        CefRemoteDebuggingPortNumber = reader.GetValueOrDefault(nameof(CefRemoteDebuggingPortNumber), CefRemoteDebuggingPortNumber);
        IsBindingOnAnyNetworkInterfaceEnabled = reader.GetValueOrDefault(nameof(IsBindingOnAnyNetworkInterfaceEnabled), IsBindingOnAnyNetworkInterfaceEnabled);

        IsInVenueFeedEnabled = reader.GetValueOrDefault(nameof(IsInVenueFeedEnabled), IsInVenueFeedEnabled);
        TvFeedListenerPort = reader.GetValueOrDefault(nameof(TvFeedListenerPort), TvFeedListenerPort);
        InVenueFeedAutoStart = reader.GetValueOrDefault(nameof(InVenueFeedAutoStart), InVenueFeedAutoStart);
        InVenueFeedAccessSyncUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessSyncUrl), InVenueFeedAccessSyncUrl);
        InVenueFeedAccessLastUpdateTimeUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessLastUpdateTimeUrl), InVenueFeedAccessLastUpdateTimeUrl);

        IsRemoteDataStoreEnabled = reader.GetValueOrDefault(nameof(IsRemoteDataStoreEnabled), IsRemoteDataStoreEnabled);
        // Hidden key, loaded like any other. Only the dump masks it.
        ApplicationKey = reader.GetValueOrDefault(nameof(ApplicationKey), ApplicationKey);

        WebapiUrl = reader.GetValueOrDefault(nameof(WebapiUrl), WebapiUrl);
        WebapiMaxRetries = reader.GetValueOrDefault(nameof(WebapiMaxRetries), WebapiMaxRetries);
        WebapiRetryInterval = reader.GetValueOrDefault(nameof(WebapiRetryInterval), WebapiRetryInterval);

        // Only the refresh flag has a bool? setter. The mismatch-check flag on the next line
        // changes only through Load.
        IsPrematchRefreshEnabled = reader.GetValueOrDefault(nameof(IsPrematchRefreshEnabled), IsPrematchRefreshEnabled);
        IsAutomaticPrematchMismatchCheckEnabled = reader.GetValueOrDefault(nameof(IsAutomaticPrematchMismatchCheckEnabled), IsAutomaticPrematchMismatchCheckEnabled);

        IsGrantedFixturesListingEnabled = reader.GetValueOrDefault(nameof(IsGrantedFixturesListingEnabled), IsGrantedFixturesListingEnabled);

        PublishTimeBeforeGameStart = reader.GetValueOrDefault(nameof(PublishTimeBeforeGameStart), PublishTimeBeforeGameStart);
        SubscribeTimeBeforeGameStart = reader.GetValueOrDefault(nameof(SubscribeTimeBeforeGameStart), SubscribeTimeBeforeGameStart);


        IsPublisherEnabled = reader.GetValueOrDefault(nameof(IsPublisherEnabled), IsPublisherEnabled);
        IsHeartbeatEnabled = reader.GetValueOrDefault(nameof(IsHeartbeatEnabled), IsHeartbeatEnabled);
        HeartbeatPeriod = reader.GetValueOrDefault(nameof(HeartbeatPeriod), HeartbeatPeriod);
        HeartbeatExpiration = reader.GetValueOrDefault(nameof(HeartbeatExpiration), HeartbeatExpiration);
        HeartbeatStopTimeout = reader.GetValueOrDefault(nameof(HeartbeatStopTimeout), HeartbeatStopTimeout);
        Source = reader.GetValueOrDefault(nameof(Source), Source);
        // SportId is read in the publisher and heartbeat group, between Source and
        // SportApiVersion. Key order does not matter, since each value is fetched by name.
        SportId = reader.GetValueOrDefault(nameof(SportId), SportId);
        SportApiVersion = reader.GetValueOrDefault(nameof(SportApiVersion), SportApiVersion);
        EventsFeedType = reader.GetValueOrDefault(nameof(EventsFeedType), EventsFeedType);
        HeartbeatFeedType = reader.GetValueOrDefault(nameof(HeartbeatFeedType), HeartbeatFeedType);
        SkipPlayerDataForPublisher = reader.GetValueOrDefault(nameof(SkipPlayerDataForPublisher), SkipPlayerDataForPublisher);

        // These three flags together decide IsDataPlatformEnabled.
        IsDataPlatformSubscriberEnabled = reader.GetValueOrDefault(nameof(IsDataPlatformSubscriberEnabled), IsDataPlatformSubscriberEnabled);
        IsDataPlatformPublisherEnabled = reader.GetValueOrDefault(nameof(IsDataPlatformPublisherEnabled), IsDataPlatformPublisherEnabled);
        IsDataPlatformHeartbeatEnabled = reader.GetValueOrDefault(nameof(IsDataPlatformHeartbeatEnabled), IsDataPlatformHeartbeatEnabled);

        IsPulsarSubscriptionResetEnabled = reader.GetValueOrDefault(nameof(IsPulsarSubscriptionResetEnabled), IsPulsarSubscriptionResetEnabled);
        PulsarSubscriptionResetTimeOffset = reader.GetValueOrDefault(nameof(PulsarSubscriptionResetTimeOffset), PulsarSubscriptionResetTimeOffset);
        PulsarServiceUrl = reader.GetValueOrDefault(nameof(PulsarServiceUrl), PulsarServiceUrl);
        PulsarConsumerTopic = reader.GetValueOrDefault(nameof(PulsarConsumerTopic), PulsarConsumerTopic);
        PulsarProducerTopic = reader.GetValueOrDefault(nameof(PulsarProducerTopic), PulsarProducerTopic);
        PulsarHeartbeatTopic = reader.GetValueOrDefault(nameof(PulsarHeartbeatTopic), PulsarHeartbeatTopic);
        PulsarSchemaRegistryUrl = reader.GetValueOrDefault(nameof(PulsarSchemaRegistryUrl), PulsarSchemaRegistryUrl);
        // The whole array is replaced by what the reader returns, with the current array as the
        // fallback.
        PulsarConsumerSources = reader.GetValueOrDefault(nameof(PulsarConsumerSources), PulsarConsumerSources);
        IsPulsarClientLoggingEnabled = reader.GetValueOrDefault(nameof(IsPulsarClientLoggingEnabled), IsPulsarClientLoggingEnabled);
        // The three Pulsar timeouts are loaded in a different order from their declarations. Each
        // is looked up by name, so the order has no effect.
        PulsarMessageSendTimeout = reader.GetValueOrDefault(nameof(PulsarMessageSendTimeout), PulsarMessageSendTimeout);
        PulsarHeartbeatSendTimeout = reader.GetValueOrDefault(nameof(PulsarHeartbeatSendTimeout), PulsarHeartbeatSendTimeout);
        PulsarOperationTimeout = reader.GetValueOrDefault(nameof(PulsarOperationTimeout), PulsarOperationTimeout);

        IsScoreboardInterfaceEnabled = reader.GetValueOrDefault(nameof(IsScoreboardInterfaceEnabled), IsScoreboardInterfaceEnabled);

        ZalvimexCloudUrl = reader.GetValueOrDefault(nameof(ZalvimexCloudUrl), ZalvimexCloudUrl);
        ZalvimexLocalUrl = reader.GetValueOrDefault(nameof(ZalvimexLocalUrl), ZalvimexLocalUrl);
        ZalvimexPortNumber = reader.GetValueOrDefault(nameof(ZalvimexPortNumber), ZalvimexPortNumber);
        ZalvimexDelay = reader.GetValueOrDefault(nameof(ZalvimexDelay), ZalvimexDelay);
        ZalvimexChannel = reader.GetValueOrDefault(nameof(ZalvimexChannel), ZalvimexChannel);
        ZalvimexClockJumpThreshold = reader.GetValueOrDefault(nameof(ZalvimexClockJumpThreshold), ZalvimexClockJumpThreshold);

        ScoreConnectUrl = reader.GetValueOrDefault(nameof(ScoreConnectUrl), ScoreConnectUrl);
        ScoreConnectRetryStartServiceTimes = reader.GetValueOrDefault(nameof(ScoreConnectRetryStartServiceTimes), ScoreConnectRetryStartServiceTimes);
        ScoreConnectRetryStartServiceWaitTime = reader.GetValueOrDefault(nameof(ScoreConnectRetryStartServiceWaitTime), ScoreConnectRetryStartServiceWaitTime);
        ScoreConnectInstallerUrl = reader.GetValueOrDefault(nameof(ScoreConnectInstallerUrl), ScoreConnectInstallerUrl);

        IsReportsEnabled = reader.GetValueOrDefault(nameof(IsReportsEnabled), IsReportsEnabled);

        IsEulaSigningEnabled = reader.GetValueOrDefault(nameof(IsEulaSigningEnabled), IsEulaSigningEnabled);
        IsRemoteEulaEnabled = reader.GetValueOrDefault(nameof(IsRemoteEulaEnabled), IsRemoteEulaEnabled);
        EulaContentUrl = reader.GetValueOrDefault(nameof(EulaContentUrl), EulaContentUrl);
        EulaHashUrl = reader.GetValueOrDefault(nameof(EulaHashUrl), EulaHashUrl);

        IsGameTakeoverEnabled = reader.GetValueOrDefault(nameof(IsGameTakeoverEnabled), IsGameTakeoverEnabled);

        IsPostGameEditsEnabled = reader.GetValueOrDefault(nameof(IsPostGameEditsEnabled), IsPostGameEditsEnabled);

        IsPostGameEditsAllowedOnlyWithLicense = reader.GetValueOrDefault(nameof(IsPostGameEditsAllowedOnlyWithLicense), IsPostGameEditsAllowedOnlyWithLicense);

        IsTrainingGameEnabled = reader.GetValueOrDefault(nameof(IsTrainingGameEnabled), IsTrainingGameEnabled);
        IsTrainingGameFromPrematchEnabled = reader.GetValueOrDefault(nameof(IsTrainingGameFromPrematchEnabled), IsTrainingGameFromPrematchEnabled);

        // Version-typed value. Parsing it from stored text is up to the reader's
        // GetValueOrDefault.
        LastSupportedGameVersion = reader.GetValueOrDefault(nameof(LastSupportedGameVersion), LastSupportedGameVersion);

        IsStatisticianIdentityPersisted = reader.GetValueOrDefault(nameof(IsStatisticianIdentityPersisted), IsStatisticianIdentityPersisted);

        IsRefereeSignOffEnabled = reader.GetValueOrDefault(nameof(IsRefereeSignOffEnabled), IsRefereeSignOffEnabled);
        // Loaded like any other key. Its UseDefaultValue attribute does not change how this method
        // reads it.
        ForceRemoteConfigurationExpire = reader.GetValueOrDefault(nameof(ForceRemoteConfigurationExpire), ForceRemoteConfigurationExpire);
        RemoteConfigurationExpirationPeriod = reader.GetValueOrDefault(nameof(RemoteConfigurationExpirationPeriod), RemoteConfigurationExpirationPeriod);

        IsInstantMessagingEnabled = reader.GetValueOrDefault(nameof(IsInstantMessagingEnabled), IsInstantMessagingEnabled);
        InstantMessagingApiUrl = reader.GetValueOrDefault(nameof(InstantMessagingApiUrl), InstantMessagingApiUrl);

        IsStreamKeyAuthenticationEnabled = reader.GetValueOrDefault(nameof(IsStreamKeyAuthenticationEnabled), IsStreamKeyAuthenticationEnabled);
        StreamKeyAuthenticationRetryInterval = reader.GetValueOrDefault(nameof(StreamKeyAuthenticationRetryInterval), StreamKeyAuthenticationRetryInterval);

        IsUserAuthenticationEnabled = reader.GetValueOrDefault(nameof(IsUserAuthenticationEnabled), IsUserAuthenticationEnabled);
        UserAuthenticationAudience = reader.GetValueOrDefault(nameof(UserAuthenticationAudience), UserAuthenticationAudience);
        UserAuthenticationClientId = reader.GetValueOrDefault(nameof(UserAuthenticationClientId), UserAuthenticationClientId);
        UserAuthenticationDomain = reader.GetValueOrDefault(nameof(UserAuthenticationDomain), UserAuthenticationDomain);
        UserAuthenticationTokenExchangeDomain = reader.GetValueOrDefault(nameof(UserAuthenticationTokenExchangeDomain), UserAuthenticationTokenExchangeDomain);
        UserAuthenticationLoginOutcomeUrl = reader.GetValueOrDefault(nameof(UserAuthenticationLoginOutcomeUrl), UserAuthenticationLoginOutcomeUrl);
        UserAuthenticationOrganization = reader.GetValueOrDefault(nameof(UserAuthenticationOrganization), UserAuthenticationOrganization);
        UserAuthenticationScope = reader.GetValueOrDefault(nameof(UserAuthenticationScope), UserAuthenticationScope);

        ErrorReportsMaxUploadSizeInMegabytes = reader.GetValueOrDefault(nameof(ErrorReportsMaxUploadSizeInMegabytes), ErrorReportsMaxUploadSizeInMegabytes);
        ErrorReportsUploadMaxRetries = reader.GetValueOrDefault(nameof(ErrorReportsUploadMaxRetries), ErrorReportsUploadMaxRetries);
        ErrorReportsUploadRetryInterval = reader.GetValueOrDefault(nameof(ErrorReportsUploadRetryInterval), ErrorReportsUploadRetryInterval);

        IsLanguageSelectorEnabled = reader.GetValueOrDefault(nameof(IsLanguageSelectorEnabled), IsLanguageSelectorEnabled);

        IsStartupTipMessageEnabled = reader.GetValueOrDefault(nameof(IsStartupTipMessageEnabled), IsStartupTipMessageEnabled);

        AreSupportLinksEnabled = reader.GetValueOrDefault(nameof(AreSupportLinksEnabled), AreSupportLinksEnabled);
        SupportUrl = reader.GetValueOrDefault(nameof(SupportUrl), SupportUrl);
        UserManualUrl = reader.GetValueOrDefault(nameof(UserManualUrl), UserManualUrl);
        SupportEmail = reader.GetValueOrDefault(nameof(SupportEmail), SupportEmail);

        IsReportsStorageEnabled = reader.GetValueOrDefault(nameof(IsReportsStorageEnabled), IsReportsStorageEnabled);
        ReportsStorageTimeout = reader.GetValueOrDefault(nameof(ReportsStorageTimeout), ReportsStorageTimeout);
        ReportsMaxUploadSizeInMegabytes = reader.GetValueOrDefault(nameof(ReportsMaxUploadSizeInMegabytes), ReportsMaxUploadSizeInMegabytes);
        ReportsUploadMaxRetries = reader.GetValueOrDefault(nameof(ReportsUploadMaxRetries), ReportsUploadMaxRetries);
        ReportsUploadMaxRetryInterval = reader.GetValueOrDefault(nameof(ReportsUploadMaxRetryInterval), ReportsUploadMaxRetryInterval);

        // The time-sync settings are read as plain TimeSpan and bool values, with the current
        // values as fallbacks.
        IsRemoteTimeSyncEnabled = reader.GetValueOrDefault(nameof(IsRemoteTimeSyncEnabled), IsRemoteTimeSyncEnabled);
        IsTimeOffsetCacheEnabled = reader.GetValueOrDefault(nameof(IsTimeOffsetCacheEnabled), IsTimeOffsetCacheEnabled);
        MaxTimeSyncRetryTime = reader.GetValueOrDefault(nameof(MaxTimeSyncRetryTime), MaxTimeSyncRetryTime);
        TimeSyncInterval = reader.GetValueOrDefault(nameof(TimeSyncInterval), TimeSyncInterval);
        TimeSyncThreshold = reader.GetValueOrDefault(nameof(TimeSyncThreshold), TimeSyncThreshold);

        // Last key read. A new setting needs a line here and a matching line in Save, or it will
        // be neither loaded nor persisted.
        AutomaticSignaturesCleardownEnabled = reader.GetValueOrDefault(nameof(AutomaticSignaturesCleardownEnabled), AutomaticSignaturesCleardownEnabled);
    }

    /// <summary>
    /// Writes each persisted setting under its property name using nameof, so renaming a property
    /// renames its stored key. The run-time web host override is not written; only
    /// WebHostPortNumber is stored. Hidden properties are written through the same WriteValue calls
    /// as the rest, since HiddenConfiguration affects only the dump. The write order differs from
    /// Load's read order, which is harmless because values are keyed by name.
    /// </summary>
    public virtual void Save(IConfigurationWriter writer)
    {
        // Writes the configured port, not GetWebHostPort, so a UseWebHostPortNumber override never
        // reaches the stored configuration.
        writer.WriteValue(nameof(WebHostPortNumber), WebHostPortNumber);
        writer.WriteValue(nameof(Cors), Cors);
        writer.WriteValue(nameof(FallbackUiToFreePort), FallbackUiToFreePort);
        writer.WriteValue(nameof(ExposeUi), ExposeUi);
        writer.WriteValue(nameof(LocalDataDatabaseName), LocalDataDatabaseName);
        writer.WriteValue(nameof(EventStoreDatabaseName), EventStoreDatabaseName);
        writer.WriteValue(nameof(LocalStoragePassword), LocalStoragePassword);
        // Mirrors Load: the interval is written as whole seconds, truncating any fraction. For
        // example, 1.5 seconds is saved as 1 and loads back as exactly 1 second.
        writer.WriteValue(nameof(PowerSupplyStatusQueryInterval), (int)PowerSupplyStatusQueryInterval.TotalSeconds);
        writer.WriteValue(nameof(PrematchTestsTimeout), PrematchTestsTimeout);
        writer.WriteValue(nameof(IsAutoUpdaterEnabled), IsAutoUpdaterEnabled);
        writer.WriteValue(nameof(AutoUpdaterServiceBaseUrl), AutoUpdaterServiceBaseUrl);
        writer.WriteValue(nameof(AutoUpdaterInternalServiceBaseUrl), AutoUpdaterInternalServiceBaseUrl);
        writer.WriteValue(nameof(AutoUpdaterBootstrapperUrl), AutoUpdaterBootstrapperUrl);
        writer.WriteValue(nameof(IsInstrumentationLoggingEnabled), IsInstrumentationLoggingEnabled);
        writer.WriteValue(nameof(EnablePerformanceToolbar), EnablePerformanceToolbar);
        writer.WriteValue(nameof(StatsDHostName), StatsDHostName);
        writer.WriteValue(nameof(StatsDPort), StatsDPort);
        writer.WriteValue(nameof(InfluxDbHostName), InfluxDbHostName);
        writer.WriteValue(nameof(InfluxDbDatabase), InfluxDbDatabase);
        writer.WriteValue(nameof(InfluxDbUserName), InfluxDbUserName);
        writer.WriteValue(nameof(InfluxDbPassword), InfluxDbPassword);

        writer.WriteValue(nameof(IsGraylogEnabled), IsGraylogEnabled);
        writer.WriteValue(nameof(GraylogLogLevel), GraylogLogLevel);
        writer.WriteValue(nameof(GraylogHostName), GraylogHostName);
        writer.WriteValue(nameof(GraylogPort), GraylogPort);
        writer.WriteValue(nameof(GraylogUserName), GraylogUserName);
        writer.WriteValue(nameof(GraylogPassword), GraylogPassword);

        writer.WriteValue(nameof(IsFileLoggingEnabled), IsFileLoggingEnabled);
        writer.WriteValue(nameof(FileLogLevel), FileLogLevel);
        writer.WriteValue(nameof(InfrastructureLogLevel), InfrastructureLogLevel);
        writer.WriteValue(nameof(MicrosoftLogLevel), MicrosoftLogLevel);
        writer.WriteValue(nameof(IsConsoleLoggingEnabled), IsConsoleLoggingEnabled);
        writer.WriteValue(nameof(ConsoleLogLevel), ConsoleLogLevel);
        writer.WriteValue(nameof(IsLogCachingEnabled), IsLogCachingEnabled);
        // The nullable limit is passed to the writer as is, null included.
        writer.WriteValue(nameof(LogCacheEntriesLimit), LogCacheEntriesLimit);
        writer.WriteValue(nameof(UseAuthenticatedRemoteLoggingEndpoint), UseAuthenticatedRemoteLoggingEndpoint);

        writer.WriteValue(nameof(IsDataWareHouseLiveStreamEnabled), IsDataWareHouseLiveStreamEnabled);
        writer.WriteValue(nameof(DataWareHouseLiveStreamServiceHost), DataWareHouseLiveStreamServiceHost);
        writer.WriteValue(nameof(DataWareHouseLiveStreamPort), DataWareHouseLiveStreamPort);
        writer.WriteValue(nameof(DataWareHouseLiveStreamBackupPort), DataWareHouseLiveStreamBackupPort);
        writer.WriteValue(nameof(DataWareHouseRestServiceHost), DataWareHouseRestServiceHost);
        writer.WriteValue(nameof(DataWareHousePreMatchServiceHost), DataWareHousePreMatchServiceHost);
        writer.WriteValue(nameof(TimeBeforeConnectingToStatsEngine), TimeBeforeConnectingToStatsEngine);
        writer.WriteValue(nameof(DataWareHouseMatchesApiUrl), DataWareHouseMatchesApiUrl);
        writer.WriteValue(nameof(WebcastUrl), WebcastUrl);
        writer.WriteValue(nameof(ReleaseNotesServiceUrl), ReleaseNotesServiceUrl);

        writer.WriteValue(nameof(StatisticianNetworkBaseUrl), StatisticianNetworkBaseUrl);
        writer.WriteValue(nameof(StatisticianNetworkRegistrationUrl), StatisticianNetworkRegistrationUrl);
        writer.WriteValue(nameof(IsStatisticianNetworkEnabled), IsStatisticianNetworkEnabled);

        writer.WriteValue(nameof(StatsEngineAuthenticationTimeout), StatsEngineAuthenticationTimeout);
        writer.WriteValue(nameof(PreMatchTestRunnerTimeout), PreMatchTestRunnerTimeout);
        writer.WriteValue(nameof(PreMatchDataClientTimeout), PreMatchDataClientTimeout);

        writer.WriteValue(nameof(AutomaticDataWareHousePortChangeEnabled), AutomaticDataWareHousePortChangeEnabled);
        writer.WriteValue(nameof(CefRemoteDebuggingPortNumber), CefRemoteDebuggingPortNumber);
        writer.WriteValue(nameof(IsBindingOnAnyNetworkInterfaceEnabled), IsBindingOnAnyNetworkInterfaceEnabled);

        writer.WriteValue(nameof(IsInVenueFeedEnabled), IsInVenueFeedEnabled);
        writer.WriteValue(nameof(TvFeedListenerPort), TvFeedListenerPort);
        writer.WriteValue(nameof(InVenueFeedAutoStart), InVenueFeedAutoStart);
        writer.WriteValue(nameof(InVenueFeedAccessLastUpdateTimeUrl), InVenueFeedAccessLastUpdateTimeUrl);
        writer.WriteValue(nameof(InVenueFeedAccessSyncUrl), InVenueFeedAccessSyncUrl);

        writer.WriteValue(nameof(WebapiUrl), WebapiUrl);
        writer.WriteValue(nameof(WebapiMaxRetries), WebapiMaxRetries);
        writer.WriteValue(nameof(WebapiRetryInterval), WebapiRetryInterval);

        writer.WriteValue(nameof(IsPrematchRefreshEnabled), IsPrematchRefreshEnabled);
        writer.WriteValue(nameof(IsAutomaticPrematchMismatchCheckEnabled), IsAutomaticPrematchMismatchCheckEnabled);

        writer.WriteValue(nameof(IsGrantedFixturesListingEnabled), IsGrantedFixturesListingEnabled);

        writer.WriteValue(nameof(PublishTimeBeforeGameStart), PublishTimeBeforeGameStart);
        writer.WriteValue(nameof(SubscribeTimeBeforeGameStart), SubscribeTimeBeforeGameStart);

        writer.WriteValue(nameof(IsRemoteDataStoreEnabled), IsRemoteDataStoreEnabled);
        // Hidden in the dump but written here like any other string.
        writer.WriteValue(nameof(ApplicationKey), ApplicationKey);

        writer.WriteValue(nameof(IsPublisherEnabled), IsPublisherEnabled);
        writer.WriteValue(nameof(IsHeartbeatEnabled), IsHeartbeatEnabled);
        writer.WriteValue(nameof(HeartbeatPeriod), HeartbeatPeriod);
        writer.WriteValue(nameof(HeartbeatExpiration), HeartbeatExpiration);
        writer.WriteValue(nameof(HeartbeatStopTimeout), HeartbeatStopTimeout);
        writer.WriteValue(nameof(Source), Source);
        writer.WriteValue(nameof(SportId), SportId);
        writer.WriteValue(nameof(SportApiVersion), SportApiVersion);
        writer.WriteValue(nameof(HeartbeatFeedType), HeartbeatFeedType);
        writer.WriteValue(nameof(EventsFeedType), EventsFeedType);
        writer.WriteValue(nameof(SkipPlayerDataForPublisher), SkipPlayerDataForPublisher);

        writer.WriteValue(nameof(IsDataPlatformSubscriberEnabled), IsDataPlatformSubscriberEnabled);
        writer.WriteValue(nameof(IsDataPlatformPublisherEnabled), IsDataPlatformPublisherEnabled);
        writer.WriteValue(nameof(IsDataPlatformHeartbeatEnabled), IsDataPlatformHeartbeatEnabled);

        writer.WriteValue(nameof(IsPulsarSubscriptionResetEnabled), IsPulsarSubscriptionResetEnabled);
        writer.WriteValue(nameof(PulsarSubscriptionResetTimeOffset), PulsarSubscriptionResetTimeOffset);
        writer.WriteValue(nameof(PulsarServiceUrl), PulsarServiceUrl);
        writer.WriteValue(nameof(PulsarConsumerTopic), PulsarConsumerTopic);
        writer.WriteValue(nameof(PulsarProducerTopic), PulsarProducerTopic);
        writer.WriteValue(nameof(PulsarHeartbeatTopic), PulsarHeartbeatTopic);
        writer.WriteValue(nameof(PulsarSchemaRegistryUrl), PulsarSchemaRegistryUrl);
        writer.WriteValue(nameof(PulsarConsumerSources), PulsarConsumerSources);
        writer.WriteValue(nameof(IsPulsarClientLoggingEnabled), IsPulsarClientLoggingEnabled);
        writer.WriteValue(nameof(PulsarMessageSendTimeout), PulsarMessageSendTimeout);
        writer.WriteValue(nameof(PulsarHeartbeatSendTimeout), PulsarHeartbeatSendTimeout);
        writer.WriteValue(nameof(PulsarOperationTimeout), PulsarOperationTimeout);

        writer.WriteValue(nameof(IsScoreboardInterfaceEnabled), IsScoreboardInterfaceEnabled);

        writer.WriteValue(nameof(ZalvimexCloudUrl), ZalvimexCloudUrl);
        writer.WriteValue(nameof(ZalvimexLocalUrl), ZalvimexLocalUrl);
        writer.WriteValue(nameof(ZalvimexPortNumber), ZalvimexPortNumber);
        writer.WriteValue(nameof(ZalvimexDelay), ZalvimexDelay);
        writer.WriteValue(nameof(ZalvimexChannel), ZalvimexChannel);
        writer.WriteValue(nameof(ZalvimexClockJumpThreshold), ZalvimexClockJumpThreshold);

        writer.WriteValue(nameof(ScoreConnectUrl), ScoreConnectUrl);
        writer.WriteValue(nameof(ScoreConnectRetryStartServiceTimes), ScoreConnectRetryStartServiceTimes);
        writer.WriteValue(nameof(ScoreConnectRetryStartServiceWaitTime), ScoreConnectRetryStartServiceWaitTime);
        writer.WriteValue(nameof(ScoreConnectInstallerUrl), ScoreConnectInstallerUrl);

        writer.WriteValue(nameof(IsReportsEnabled), IsReportsEnabled);

        writer.WriteValue(nameof(IsEulaSigningEnabled), IsEulaSigningEnabled);
        writer.WriteValue(nameof(IsRemoteEulaEnabled), IsRemoteEulaEnabled);
        writer.WriteValue(nameof(EulaContentUrl), EulaContentUrl);
        writer.WriteValue(nameof(EulaHashUrl), EulaHashUrl);

        writer.WriteValue(nameof(IsGameTakeoverEnabled), IsGameTakeoverEnabled);

        writer.WriteValue(nameof(IsPostGameEditsEnabled), IsPostGameEditsEnabled);

        writer.WriteValue(nameof(IsPostGameEditsAllowedOnlyWithLicense), IsPostGameEditsAllowedOnlyWithLicense);

        writer.WriteValue(nameof(IsTrainingGameEnabled), IsTrainingGameEnabled);
        writer.WriteValue(nameof(IsTrainingGameFromPrematchEnabled), IsTrainingGameFromPrematchEnabled);

        writer.WriteValue(nameof(LastSupportedGameVersion), LastSupportedGameVersion);

        writer.WriteValue(nameof(IsStatisticianIdentityPersisted), IsStatisticianIdentityPersisted);

        writer.WriteValue(nameof(IsRefereeSignOffEnabled), IsRefereeSignOffEnabled);
        // Written like any other key, even though GetDefaultValueOnlyPropertyKeys lists it as a
        // default-value-only property.
        writer.WriteValue(nameof(ForceRemoteConfigurationExpire), ForceRemoteConfigurationExpire);
        writer.WriteValue(nameof(RemoteConfigurationExpirationPeriod), RemoteConfigurationExpirationPeriod);

        writer.WriteValue(nameof(IsInstantMessagingEnabled), IsInstantMessagingEnabled);
        writer.WriteValue(nameof(InstantMessagingApiUrl), InstantMessagingApiUrl);

        writer.WriteValue(nameof(IsStreamKeyAuthenticationEnabled), IsStreamKeyAuthenticationEnabled);
        writer.WriteValue(nameof(StreamKeyAuthenticationRetryInterval), StreamKeyAuthenticationRetryInterval);

        writer.WriteValue(nameof(IsUserAuthenticationEnabled), IsUserAuthenticationEnabled);
        writer.WriteValue(nameof(UserAuthenticationAudience), UserAuthenticationAudience);
        writer.WriteValue(nameof(UserAuthenticationClientId), UserAuthenticationClientId);
        writer.WriteValue(nameof(UserAuthenticationDomain), UserAuthenticationDomain);
        writer.WriteValue(nameof(UserAuthenticationTokenExchangeDomain), UserAuthenticationTokenExchangeDomain);
        writer.WriteValue(nameof(UserAuthenticationLoginOutcomeUrl), UserAuthenticationLoginOutcomeUrl);
        writer.WriteValue(nameof(UserAuthenticationOrganization), UserAuthenticationOrganization);
        writer.WriteValue(nameof(UserAuthenticationScope), UserAuthenticationScope);

        writer.WriteValue(nameof(ErrorReportsMaxUploadSizeInMegabytes), ErrorReportsMaxUploadSizeInMegabytes);
        writer.WriteValue(nameof(ErrorReportsUploadMaxRetries), ErrorReportsUploadMaxRetries);
        writer.WriteValue(nameof(ErrorReportsUploadRetryInterval), ErrorReportsUploadRetryInterval);

        writer.WriteValue(nameof(IsLanguageSelectorEnabled), IsLanguageSelectorEnabled);

        writer.WriteValue(nameof(IsStartupTipMessageEnabled), IsStartupTipMessageEnabled);

        writer.WriteValue(nameof(AreSupportLinksEnabled), AreSupportLinksEnabled);
        writer.WriteValue(nameof(SupportUrl), SupportUrl);
        writer.WriteValue(nameof(UserManualUrl), UserManualUrl);
        writer.WriteValue(nameof(SupportEmail), SupportEmail);

        writer.WriteValue(nameof(IsReportsStorageEnabled), IsReportsStorageEnabled);
        writer.WriteValue(nameof(ReportsStorageTimeout), ReportsStorageTimeout);
        writer.WriteValue(nameof(ReportsMaxUploadSizeInMegabytes), ReportsMaxUploadSizeInMegabytes);
        writer.WriteValue(nameof(ReportsUploadMaxRetries), ReportsUploadMaxRetries);
        writer.WriteValue(nameof(ReportsUploadMaxRetryInterval), ReportsUploadMaxRetryInterval);

        // Time-sync values are written under the same names Load reads, keeping the pair
        // symmetric.
        writer.WriteValue(nameof(IsRemoteTimeSyncEnabled), IsRemoteTimeSyncEnabled);
        writer.WriteValue(nameof(IsTimeOffsetCacheEnabled), IsTimeOffsetCacheEnabled);
        writer.WriteValue(nameof(MaxTimeSyncRetryTime), MaxTimeSyncRetryTime);
        writer.WriteValue(nameof(TimeSyncInterval), TimeSyncInterval);
        writer.WriteValue(nameof(TimeSyncThreshold), TimeSyncThreshold);

        // Last key written. It must stay in step with the final read in Load.
        writer.WriteValue(nameof(AutomaticSignaturesCleardownEnabled), AutomaticSignaturesCleardownEnabled);
    }

    /// <summary>
    /// Builds a name-to-text snapshot of each readable public instance property declared on
    /// EnvironmentConfiguration itself. Because the type is fixed and the lookup is DeclaredOnly,
    /// properties added by derived classes are left out unless an override adds them.
    /// HiddenConfiguration properties show as ***, and null values stay null.
    /// </summary>
    public virtual IDictionary<string, string> GetAllConfigurationValues()
    {
        // The attribute check passes inherit false, so only attributes written directly on the
        // property count. Keys are property names, which are unique within a type, so ToDictionary
        // meets no duplicates here.
        var result = GetDeclaredPublicPropertyValues(typeof(EnvironmentConfiguration),
                p => p.GetCustomAttributes(typeof(HiddenConfigurationAttribute), false).Length > 0
                    ? "***"
                    : GetPropertyValueAsText(p))
            .ToDictionary(item => item.Key, item => item.Value);

        // Exceptions:
        if (_webHostPortNumberOverride != null)
        {
            // The key is the field's own name, which no property shares, so Add cannot collide.
            // Without an active override the entry is absent, and readers should treat its absence
            // as "no override".
            result.Add(nameof(_webHostPortNumberOverride), _webHostPortNumberOverride.Value.ToString());
        }

        // The reflective pass gives an array's type name as text, so a non-empty origin list is
        // replaced with its entries joined by commas; two origins "a" and "b" give "a,b". A null
        // array keeps its null entry, and an empty array keeps the reflective text.
        if (Cors?.Length > 0)
        {
            result[nameof(Cors)] = string.Join(",", Cors);
        }

        return result;
    }

    /// <summary>
    /// Static and reflective over EnvironmentConfiguration. Returns each property carrying a
    /// UseDefaultValueAttribute as a (Section, property name) pair; in this class
    /// ForceRemoteConfigurationExpire carries it. If no property is marked, the set is empty. The
    /// result type is read-only to callers, though the underlying object is a HashSet.
    /// </summary>
    public static IReadOnlySet<(string Section, string PropertyKey)> GetDefaultValueOnlyPropertyKeys()
    {
        var defaultValueOnlyPropertyKeys = new HashSet<(string, string)>();
        // TypeDescriptor yields a PropertyDescriptor per public property, and its Attributes
        // collection can be indexed by attribute type.
        foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(typeof(EnvironmentConfiguration)))
        {
            // The is-pattern keeps only entries that are a UseDefaultValueAttribute instance and
            // binds it, so its Section can be read.
            if (property.Attributes[typeof(UseDefaultValueAttribute)] is UseDefaultValueAttribute useDefaultValueAttribute)
            {
                // A HashSet drops any repeated (Section, name) pair, so each property appears at
                // most once.
                defaultValueOnlyPropertyKeys.Add((useDefaultValueAttribute.Section, property.Name));
            }
        }

        return defaultValueOnlyPropertyKeys;
    }

    /// <summary>
    /// A null property value yields null rather than throwing, because of the null-conditional
    /// call. Other values use their own ToString: a TimeSpan of 90 seconds becomes 00:01:30 and a
    /// true bool becomes True.
    /// </summary>
    protected string GetPropertyValueAsText(PropertyInfo propertyInfo)
    {
        return propertyInfo.GetValue(this)?.ToString();
    }

    /// <summary>
    /// Enumerates the readable public instance properties declared directly on the given type;
    /// DeclaredOnly excludes inherited ones. Each name is paired with text from the supplied
    /// function, or from GetPropertyValueAsText when none is given. The sequence is lazy, so values
    /// are read only at enumeration time; GetAllConfigurationValues forces that at once with
    /// ToDictionary.
    /// </summary>
    protected IEnumerable<KeyValuePair<string, string>> GetDeclaredPublicPropertyValues(
        Type type,
        Func<PropertyInfo, string> getPropertyValue = null)
    {
        // A null function selects the plain ToString conversion, so callers pass a function only
        // when they need masking or other formatting.
        var getValue = getPropertyValue ?? GetPropertyValueAsText;
        return type.GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance)
            .Where(p => p.CanRead)
            .Select(propertyInfo => new KeyValuePair<string, string>(propertyInfo.Name, getValue(propertyInfo)));
    }

    /// <summary>
    /// Lazily yields one key for each required data-warehouse host that is null, empty or only
    /// whitespace: the REST host first, then the live stream host. Each name is passed through
    /// StringUtils.LowercaseInitial. With both hosts set the sequence is empty, and with both blank
    /// it yields two keys. The check runs when the sequence is enumerated, not when the method is
    /// called.
    /// </summary>
    public IEnumerable<string> GetMissingConfigurationKeys()
    {
        if (string.IsNullOrWhiteSpace(DataWareHouseRestServiceHost))
        {
            yield return StringUtils.LowercaseInitial(nameof(DataWareHouseRestServiceHost));
        }

        if (string.IsNullOrWhiteSpace(DataWareHouseLiveStreamServiceHost))
        {
            yield return StringUtils.LowercaseInitial(nameof(DataWareHouseLiveStreamServiceHost));
        }
    }

    /// <summary>
    /// Leaves every property at its CLR default and the override null. Real values arrive through
    /// Load, the Set methods or the public setters.
    /// </summary>
    public EnvironmentConfiguration()
    {
    }
}
