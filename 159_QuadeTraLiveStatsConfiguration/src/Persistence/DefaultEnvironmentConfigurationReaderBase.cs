/*
 * Builds a flat, in-memory table of default configuration values for one environment and serves it
 * through the IConfigurationReader lookups. The constructor reads the environment type and storage
 * directory, then runs one Add helper per area. Each helper writes fixed keys into DefaultValues,
 * mixing constants, per-environment hosts and answers from the abstract members that subclasses
 * supply. Lookups ignore any section and go straight to the key, so keys must be unique across
 * areas. Nothing in this class writes to the table after the constructor.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using static QuadeTra.Constants.Sports;

namespace QuadeTra.LiveStats.Configuration.Persistence
{
    /// <summary>
    /// Subclasses supply feature switches, identifiers, ports and the sport through the abstract
    /// members. The base constructor calls them, so they run before the subclass constructor body
    /// and must not rely on state that body sets.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
    {
        /// <summary>
        /// File names only; AddLocalStorageConfiguration joins them to the environment's storage
        /// directory.
        /// </summary>
        private const string EventStoreDbName = "EventStore.sqlite";
        private const string LocalDataDbName = "LocalData.sqlite";

        /// <summary>
        /// Keyed by plain key name with no section part. Values are boxed and may be null.
        /// </summary>
        protected readonly Dictionary<string, object> DefaultValues;

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract bool IsStreamKeyAuthenticationEnabled();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract bool IsUserAuthenticationEnabled();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract string UserAuthenticationClientId(EnvironmentType envType);

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        // ReSharper disable once MemberCanBeProtected.Global
        protected abstract string UserAuthenticationOrganization(EnvironmentType envType);

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract bool IsDataWareHouseLiveStreamEnabled();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract int SportId();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        // ReSharper disable once MemberCanBeProtected.Global
        protected abstract bool IsHeartbeatEnabled();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract int WebHostPortNumber();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract bool IsInVenueFeedEnabled();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract string? LocalStoragePassword();

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract bool IsRemoteDataStoreEnabled(EnvironmentType envType);

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected abstract string ApplicationKey(EnvironmentType envType);

        // ReSharper disable once MemberCanBeProtected.Global
        protected abstract bool IsScoreboardInterfaceEnabled();

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            // A key stored with a null value counts as found, so this returns null rather than the
            // caller's default, for example for GraylogUserName.
            return TryGetValue(key, out T? tryValue) ? tryValue : defaultValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            if (DefaultValues.TryGetValue(key, out object? entryValue))
            {
                // The cast converts nothing. A stored int requested as long throws
                // InvalidCastException, and a stored null requested as a non-nullable value type
                // throws as well, so callers must ask for the exact stored type.
                value = (T)entryValue!;
                return true;
            }

            value = default!;
            return false;
        }

        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            // The section is ignored: any section with the same key returns the same flat entry.
            return GetValueOrDefault(key, defaultValue);
        }

        public T UseDefaultReaderValue<T>(string key, T defaultValue)
        {
            // Unlike the JSON reader, which always hands back the caller's default here, this
            // returns the stored default when the key exists.
            return GetValueOrDefault(key, defaultValue);
        }

        public bool TryGetValue<T>(string section, string key, out T value)
        {
            // The section is discarded, as in the other section overload.
            return TryGetValue(key, out value!);
        }

        protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironmentBase environment)
        {
            EnvironmentType type = environment.Details.Type;

            // The table is created before any helper runs, because each helper writes into it.
            DefaultValues = new Dictionary<string, object>();

            // Each helper assigns through the indexer, so a key reused by a later helper would
            // silently replace the earlier value. An environment type other than Test, Uat or
            // Production makes the constructor throw, because the authentication, data warehouse,
            // Graylog and web API helpers all reject it.
            AddAuthenticationConfiguration(type, DefaultValues);
            AddDataWarehouseConfiguration(type, DefaultValues);
            AddErrorReportsConfiguration(DefaultValues);
            AddGraylogConfiguration(type, DefaultValues);
            AddHeartbeatConfiguration(DefaultValues);
            AddInfrastructureConfiguration(DefaultValues);
            AddInstrumentationConfiguration(DefaultValues);
            AddInVenueFeedConfiguration(type, DefaultValues);
            AddLocalStorageConfiguration(environment.StorageDirectoryPath, DefaultValues);
            AddRemoteApplicationConfiguration(DefaultValues);
            AddRemoteDataStoreConfiguration(type, DefaultValues);
            AddScoreboardConfiguration(DefaultValues);
            AddWebapiConfiguration(type, DefaultValues);
        }

        /// <summary>
        /// Mixes subclass answers (switches, client id, organization) with per-environment domains
        /// and fixed audience and scope strings.
        /// </summary>
        private void AddAuthenticationConfiguration(EnvironmentType envType, Dictionary<string, object> configStorage)
        {
            configStorage["IsStreamKeyAuthenticationEnabled"] = IsStreamKeyAuthenticationEnabled();
            // Stored as a TimeSpan of 30 seconds, so it must be read back as TimeSpan.
            configStorage["StreamKeyAuthenticationRetryInterval"] = TimeSpan.FromSeconds(30);
            configStorage["IsUserAuthenticationEnabled"] = IsUserAuthenticationEnabled();
            configStorage["UserAuthenticationAudience"] = "https://api.statsplatform.example";
            configStorage["UserAuthenticationClientId"] = UserAuthenticationClientId(envType);
            configStorage["UserAuthenticationDomain"] = GetAuthenticationDomain(envType);
            configStorage["UserAuthenticationTokenExchangeDomain"] = GetTokenExchangeDomain(envType);
            configStorage["UserAuthenticationLoginOutcomeUrl"] = GetLoginOutcomeUrl(envType);
            configStorage["UserAuthenticationOrganization"] = UserAuthenticationOrganization(envType);
            configStorage["UserAuthenticationScope"] = "profile";
        }

        /// <summary>
        /// Each of the three environments has its own host; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string GetAuthenticationDomain(EnvironmentType envType) =>
            envType switch
            {
                EnvironmentType.Test => "ci.auth.statsplatform.example",
                EnvironmentType.Uat => "uat.auth.statsplatform.example",
                EnvironmentType.Production => "auth.statsplatform.example",
                _ => throw new ArgumentOutOfRangeException(nameof(envType)),
            };

        /// <summary>
        /// Uat and Test share one token-exchange host, and only Production has its own.
        /// </summary>
        private static string GetTokenExchangeDomain(EnvironmentType envType) => envType switch
        {
            EnvironmentType.Production => "https://token-exchange.statsplatform.example",
            EnvironmentType.Uat or EnvironmentType.Test => "https://token-exchange.dev.statsplatform.example",
            _ => throw new ArgumentOutOfRangeException(nameof(envType)),
        };

        /// <summary>
        /// Test maps to the "ci." host, as do the auth domain and web API, while the data warehouse
        /// helpers use "test.".
        /// </summary>
        private static string GetLoginOutcomeUrl(EnvironmentType envType) =>
            envType switch
            {
                EnvironmentType.Test => "https://ci.collection.playbyplay.app.statsplatform.example/login/outcome",
                EnvironmentType.Uat => "https://uat.collection.playbyplay.app.statsplatform.example/login/outcome",
                EnvironmentType.Production => "https://collection.playbyplay.app.statsplatform.example/login/outcome",
                _ => throw new ArgumentOutOfRangeException(nameof(envType)),
            };

        /// <summary>
        /// SportId() is read once and reused for both sport-specific URLs below.
        /// </summary>
        private void AddDataWarehouseConfiguration(EnvironmentType environment, Dictionary<string, object> configStorage)
        {
            int sportId = SportId();
            configStorage["IsDataWareHouseLiveStreamEnabled"] = IsDataWareHouseLiveStreamEnabled();
            // Fixed to false in every environment, whatever the subclass returns.
            configStorage["AutomaticDataWareHousePortChangeEnabled"] = false;
            configStorage["DataWareHouseRestServiceHost"] = GetDefaultDwhRestServiceAddress(environment, sportId);
            configStorage["DataWareHouseLiveStreamServiceHost"] = GetDefaultDwhLiveStreamHostname(environment);
            configStorage["DataWareHouseMatchesApiUrl"] = GetDefaultDwhMatchesServiceAddress(environment, sportId);
            configStorage["DataWareHouseLiveStreamPort"] = GetDefaultDwhLiveStreamPort(environment);
            // The backup port is the same in every environment, while the main port depends on it.
            configStorage["DataWareHouseLiveStreamBackupPort"] = 5522;
            configStorage["DataWareHousePreMatchServiceHost"] = "https://pmcapi.wh.statsplatform.example/";
            // These come from the Minutes and Seconds extensions rather than TimeSpan.From*.
            // Because TryGetValue casts without converting, readers must request exactly the type
            // those extensions return.
            configStorage["TimeBeforeConnectingToStatsEngine"] = 30.Minutes();
            configStorage["StatsEngineAuthenticationTimeout"] = 30.Seconds();
            configStorage["PreMatchTestRunnerTimeout"] = 30.Seconds();
            configStorage["PreMatchDataClientTimeout"] = 100.Seconds();
            configStorage["PrematchTestsTimeout"] = 2.Minutes();
        }

        /// <summary>
        /// Builds the prematch stream URL from the environment prefix and the sport name in
        /// lowercase. For example, a sport named "Hockey" in Uat gives the host "api.uat.wh." and
        /// the path segment "/v1/hockey/stream/prematch/".
        /// </summary>
        private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType, int sportId)
        {
            string sportIdentifier = sportId.SportName().ToLowerInvariant();
            string envPrefix = EnvironmentPrefix(envType);
            return $"https://api.{envPrefix}wh.statsplatform.example/v1/{sportIdentifier}/stream/prematch/";
        }

        /// <summary>
        /// Returns a bare host name with no scheme or trailing slash, unlike the REST URLs.
        /// </summary>
        private static string GetDefaultDwhLiveStreamHostname(EnvironmentType envType)
        {
            string envPrefix = EnvironmentPrefix(envType);
            return $"live.{envPrefix}wh.statsplatform.example";
        }

        /// <summary>
        /// Same host pattern as the prematch address, but ends at "/matches" with no trailing
        /// slash.
        /// </summary>
        private static string GetDefaultDwhMatchesServiceAddress(EnvironmentType envType, int sportId)
        {
            string sportIdentifier = sportId.SportName().ToLowerInvariant();
            string envPrefix = EnvironmentPrefix(envType);
            return $"https://api.{envPrefix}wh.statsplatform.example/v1/{sportIdentifier}/matches";
        }

        /// <summary>
        /// Production uses 80 while Uat and Test share 8000. Any other environment throws
        /// NotSupportedException.
        /// </summary>
        private static int GetDefaultDwhLiveStreamPort(EnvironmentType envType)
        {
            return envType switch
            {
                EnvironmentType.Production => 80,
                EnvironmentType.Uat or EnvironmentType.Test => 8000,
                _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
            };
        }

        /// <summary>
        /// Production returns an empty prefix, so its hosts start directly with "wh.". Uat and Test
        /// add "uat." and "test.". The trailing dot is part of the prefix, so callers must not add
        /// another.
        /// </summary>
        private static string EnvironmentPrefix(EnvironmentType envType)
        {
            return envType switch
            {
                EnvironmentType.Production => "",
                EnvironmentType.Uat => "uat.",
                EnvironmentType.Test => "test.",
                _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
            };
        }

        /// <summary>
        /// Fixed values for every environment: a 10 MB upload cap and up to 10 retries spaced 1
        /// second apart.
        /// </summary>
        private static void AddErrorReportsConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["ErrorReportsMaxUploadSizeInMegabytes"] = 10;
            configStorage["ErrorReportsUploadMaxRetries"] = 10;
            configStorage["ErrorReportsUploadRetryInterval"] = TimeSpan.FromSeconds(1);
        }

        private static void AddGraylogConfiguration(EnvironmentType envType, Dictionary<string, object> configStorage)
        {
            // All three known environments share identical settings. The switch exists so that any
            // other value throws NotSupportedException.
            switch (envType)
            {
                case EnvironmentType.Production:
                case EnvironmentType.Uat:
                case EnvironmentType.Test:
                    configStorage["IsGraylogEnabled"] = true;
                    // Holds a path-like value rather than a bare host, used together with port
                    // 443.
                    configStorage["GraylogHostName"] = "logging/v1/gelf";
                    // Stored as null, so a lookup reports found and returns null instead of the
                    // caller's default. The password below behaves the same way.
                    configStorage["GraylogUserName"] = null;
                    configStorage["GraylogPort"] = 443;
                    configStorage["GraylogPassword"] = null;
                    configStorage["GraylogLogLevel"] = LogLevel.Info;
                    configStorage["UseAuthenticatedRemoteLoggingEndpoint"] = true;
                    configStorage["IsLogCachingEnabled"] = true;
                    // The cache holds at most 7000 entries.
                    configStorage["LogCacheEntriesLimit"] = 7000;
                    break;

                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// With a 2-second period and a 5-second expiration, two heartbeats are sent inside each
        /// expiration window.
        /// </summary>
        private void AddHeartbeatConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["IsHeartbeatEnabled"] = IsHeartbeatEnabled();
            configStorage["HeartbeatExpiration"] = TimeSpan.FromSeconds(5);
            configStorage["HeartbeatPeriod"] = TimeSpan.FromSeconds(2);
            configStorage["HeartbeatStopTimeout"] = TimeSpan.FromSeconds(5);
            configStorage["HeartbeatFeedType"] = "heartbeat";
        }

        private void AddInfrastructureConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["WebHostPortNumber"] = WebHostPortNumber();
            // Stored as null, so a lookup reports the key as found and returns null.
            configStorage["CefRemoteDebuggingPortNumber"] = null;
            configStorage["IsBindingOnAnyNetworkInterfaceEnabled"] = false;
            // A plain int with no unit attached, unlike the TimeSpan intervals elsewhere.
            configStorage["PowerSupplyStatusQueryInterval"] = 10;
            configStorage["IsFileLoggingEnabled"] = true;
            configStorage["IsConsoleLoggingEnabled"] = false;
            // Debug is the most detailed level QuadeTra.Logging has.
            configStorage["FileLogLevel"] = LogLevel.Debug;
            configStorage["MicrosoftLogLevel"] = LogLevel.Error;
            configStorage["InfrastructureLogLevel"] = LogLevel.Info;
            configStorage["ConsoleLogLevel"] = LogLevel.Info;
            // Stored as string[] holding a single localhost origin, so it must be requested as
            // string[].
            configStorage["Cors"] = new[] { "http://localhost:8089" };
            configStorage["EnablePerformanceToolbar"] = false;
        }

        /// <summary>
        /// Logging to StatsD is off, and no host is set; only the port 8125 is given.
        /// </summary>
        private static void AddInstrumentationConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["IsInstrumentationLoggingEnabled"] = false;
            configStorage["StatsDHostName"] = null;
            configStorage["StatsDPort"] = 8125;
        }

        /// <summary>
        /// Only the enable switch comes from the subclass. The listener port, the auto-start flag
        /// and both localhost URLs are fixed.
        /// </summary>
        private void AddInVenueFeedConfiguration(EnvironmentType environment, Dictionary<string, object> configStorage)
        {
            configStorage["IsInVenueFeedEnabled"] = IsInVenueFeedEnabled();
            configStorage["TvFeedListenerPort"] = 7677;
            configStorage["InVenueFeedAutoStart"] = false;
            configStorage["InVenueFeedAccessSyncUrl"] = "http://localhost/";
            configStorage["InVenueFeedAccessLastUpdateTimeUrl"] = "http://localhost/";
        }

        private void AddLocalStorageConfiguration(string storageDirectory, Dictionary<string, object> configStorage)
        {
            // Path.Combine puts each database file inside the environment's storage directory. If
            // the file name were rooted, Combine would return it unchanged.
            configStorage["EventStoreDatabaseName"] = Path.Combine(storageDirectory, EventStoreDbName);
            configStorage["LocalDataDatabaseName"] = Path.Combine(storageDirectory, LocalDataDbName);
            // The subclass may return null, and the null is stored as is.
            configStorage["LocalStoragePassword"] = LocalStoragePassword();
        }

        private static void AddRemoteApplicationConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["ForceRemoteConfigurationExpire"] = false;
            // Remote configuration expires after 30 days unless ForceRemoteConfigurationExpire is
            // set.
            configStorage["RemoteConfigurationExpirationPeriod"] = TimeSpan.FromDays(30);
        }

        private void AddRemoteDataStoreConfiguration(EnvironmentType envType, Dictionary<string, object> configStorage)
        {
            // Both values depend on the environment and come from the subclass.
            configStorage["IsRemoteDataStoreEnabled"] = IsRemoteDataStoreEnabled(envType);
            configStorage["ApplicationKey"] = ApplicationKey(envType);
        }

        private void AddScoreboardConfiguration(Dictionary<string, object> configStorage)
        {
            // Only the enable switch comes from the subclass; the endpoints, channel, delay and
            // retry settings are fixed.
            configStorage["IsScoreboardInterfaceEnabled"] = IsScoreboardInterfaceEnabled();
            configStorage["ZalvimexCloudUrl"] = "scorebot.zalvimex.net";
            configStorage["ZalvimexPortNumber"] = 1402;
            configStorage["ZalvimexLocalUrl"] = "127.0.0.1";
            configStorage["ZalvimexChannel"] = 0;
            configStorage["ZalvimexDelay"] = 0;
            configStorage["ScoreConnectUrl"] = "http://localhost:5000";
            configStorage["ScoreConnectRetryStartServiceTimes"] = 5;
            // A plain int used alongside the 5 start retries; no unit is attached.
            configStorage["ScoreConnectRetryStartServiceWaitTime"] = 1000;
            configStorage["ScoreConnectInstallerUrl"] = "https://download.zalvimex.net/products/ScoreConnectIII.latest.exe";
            // Built with the Seconds extension, so the same exact-type rule applies as for the
            // data warehouse timeouts.
            configStorage["ZalvimexClockJumpThreshold"] = 120.Seconds();
        }

        private static void AddWebapiConfiguration(EnvironmentType envType, Dictionary<string, object> configStorage)
        {
            configStorage["WebapiUrl"] = GetDefaultWebApiUrl(envType);
            configStorage["WebapiMaxRetries"] = 2;
            // Two retries spaced 500 ms apart.
            configStorage["WebapiRetryInterval"] = TimeSpan.FromMilliseconds(500);
        }

        /// <summary>
        /// Production has no prefix, Uat uses "uat." and Test uses "ci.". Any other environment
        /// throws NotSupportedException.
        /// </summary>
        private static string GetDefaultWebApiUrl(EnvironmentType envType)
        {
            return envType switch
            {
                EnvironmentType.Production => "https://collection.playbyplay.api.statsplatform.example/",
                EnvironmentType.Uat => "https://uat.collection.playbyplay.api.statsplatform.example/",
                EnvironmentType.Test => "https://ci.collection.playbyplay.api.statsplatform.example/",
                _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
            };
        }
    }
}
