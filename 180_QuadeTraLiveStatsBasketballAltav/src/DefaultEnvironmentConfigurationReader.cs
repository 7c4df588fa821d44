/*
 * Builds the configuration defaults for one environment once, in the constructor, and stores them
 * in a key-to-object dictionary. Storage paths come from the environment's storage directory.
 * Service hosts and URLs are picked per environment type by private helpers, and each helper
 * throws for any type other than Production, Uat or Test. Graylog entries are added last, and only
 * for Production and Uat. Reads ignore any section name and return values by direct cast, so
 * callers must ask for the type that is stored.
 */
using System;
using System.IO;
using System.Collections.Generic;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Configuration
{
    public class DefaultEnvironmentConfigurationReader : IConfigurationReader
    {
        private const string EventStoreDbName = "EventStore.sqlite";

        private const string LocalDataDbName = "LocalData.sqlite";

        /// <summary>
        /// Only the constructor fills this dictionary. Lookups are case-sensitive because the
        /// dictionary uses the default string comparer.
        /// </summary>
        private readonly Dictionary<string, object> defaultValues;

        public DefaultEnvironmentConfigurationReader(LiveStatsEnvironment environment)
        {
            // The type is read once and passed to every per-environment helper, so an unsupported
            // type makes the constructor throw NotSupportedException before any value is stored.
            EnvironmentType envType = environment.Details.Type;
            // A key that appeared twice in this initializer would throw ArgumentException, because
            // collection initializers call Add. Several entries hold null, and TryGetValue still
            // reports them as found.
            defaultValues = new Dictionary<string, object>
            {
                { "WebHostPortNumber", (object)8084 },
                { "CefRemoteDebuggingPortNumber", (object)null },
                { "IsBindingOnAnyNetworkInterfaceEnabled", (object)false },
                { "PowerSupplyStatusQueryInterval", (object)10 },
                { "IsInstrumentationLoggingEnabled", (object)false },
                { "StatsDHostName", (object)null },
                { "StatsDPort", (object)8125 },
                { "EventStoreDatabaseName", Path.Combine(environment.StorageDirectoryPath, "EventStore.sqlite") },
                { "LocalDataDatabaseName", Path.Combine(environment.StorageDirectoryPath, "LocalData.sqlite") },
                { "DataWareHouseRestServiceHost", (object)GetDefaultDwhRestServiceAddress(envType) },
                { "DataWareHouseLiveStreamServiceHost", (object)GetDefaultDwhLiveStreamServiceAddress(envType) },
                { "DataWareHouseLiveStreamPort", (object)80 },
                { "DataWareHousePreMatchServiceHost", (object)"pmcapi.wh.statsvendor.example" },
                { "TimeBeforeConnectingToStatsEngine", 30.Minutes() },
                { "TvFeedListenerPort", (object)7677 },
                { "IsAutoUpdaterEnabled", (object)true },
                { "AutoUpdaterServiceBaseUrl", (object)GetDefaultAutoupdaterServiceAddress(envType) },
                { "AutoUpdaterBootstrapperUrl", (object)GetDefaultAutoUpdaterBootstrapperUrl(envType) },
                { "LicensingBaseUrl", (object)GetDefaultLicenceServiceAddress(envType) },
                { "StatisticianNetworkBaseUrl", (object)GetDefaultStatsNetworkServiceAddress(envType) },
                { "WebcastUrl", (object)GetDefaultWebcastUrl(envType) },
                { "ExposeUI", false }
            };
            // The helper writes through the indexer rather than Add, so a same-named key would be
            // overwritten instead of colliding.
            AddGraylogConfiguration(envType, defaultValues);
        }

        /// <summary>
        /// The fallback is used only when the key is absent. A key stored as null yields null for a
        /// reference type and throws for a non-nullable value type; it does not fall back.
        /// </summary>
        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            T value;
            return TryGetValue(key, out value) ? value : defaultValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object obj;
            if (defaultValues.TryGetValue(key, out obj))
            {
                // The unboxing cast must match the stored type exactly. "WebHostPortNumber" holds
                // an int, so asking for long throws InvalidCastException. "StatsDHostName" holds
                // null, so asking for int throws NullReferenceException.
                value = (T)obj;
                return true;
            }
            value = default(T);
            return false;
        }

        /// <summary>
        /// The section is ignored, so a key gives the same value under every section.
        /// </summary>
        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            return GetValueOrDefault(key, defaultValue);
        }

        /// <summary>
        /// This overload also ignores the section and hands off to the two-argument TryGetValue.
        /// </summary>
        public bool TryGetValue<T>(string section, string key, out T value)
        {
            return TryGetValue(key, out value);
        }

        /// <summary>
        /// Production inserts an empty string after the "api" prefix, while Uat and Test insert
        /// ".uat" and ".test". The three hosts differ only in that segment, and all end with a
        /// slash.
        /// </summary>
        private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("api{0}.wh.datahub.example/", string.Empty);
                case EnvironmentType.Uat:
                    return string.Format("api{0}.wh.datahub.example/", ".uat");
                case EnvironmentType.Test:
                    return string.Format("api{0}.wh.datahub.example/", ".test");
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// The host is built the same way as the REST host, but with the "live" prefix and no
        /// trailing slash.
        /// </summary>
        private string GetDefaultDwhLiveStreamServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("live{0}.wh.datahub.example", string.Empty);
                case EnvironmentType.Uat:
                    return string.Format("live{0}.wh.datahub.example", ".uat");
                case EnvironmentType.Test:
                    return string.Format("live{0}.wh.datahub.example", ".test");
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// Uat and Test share the ".test" licence host; only Production gets the host with no
        /// suffix.
        /// </summary>
        private string GetDefaultLicenceServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("http://license{0}.statsvendor.example/api/license/", string.Empty);
                case EnvironmentType.Uat:
                case EnvironmentType.Test:
                    return string.Format("http://license{0}.statsvendor.example/api/license/", ".test");
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// As with the licence address, Uat uses the ".test" host.
        /// </summary>
        private string GetDefaultStatsNetworkServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("http://statisticians{0}.gamecast.example/", string.Empty);
                case EnvironmentType.Uat:
                case EnvironmentType.Test:
                    return string.Format("http://statisticians{0}.gamecast.example/", ".test");
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// Only the final file name changes with the environment; the path before it is fixed.
        /// </summary>
        private static string GetDefaultAutoupdaterServiceAddress(EnvironmentType envType)
        {
            string arg;
            switch (envType)
            {
                case EnvironmentType.Production:
                    arg = "prod";
                    break;
                case EnvironmentType.Uat:
                    arg = "uat";
                    break;
                case EnvironmentType.Test:
                    arg = "test";
                    break;
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
            // Test gives ".../LiveStats.ALTAVEL/test.release.json"; the file name is the
            // environment's short name.
            return $"http://download.statsvendor.example/MultiSportLiveStats/LiveStats.ALTAVEL/{arg}.release.json";
        }

        /// <summary>
        /// Returns one fixed runner URL per environment, and its file name follows the same prod,
        /// uat and test pattern as the updater service URL.
        /// </summary>
        private static string GetDefaultAutoUpdaterBootstrapperUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "http://download.statsvendor.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/prod.release.json";
                case EnvironmentType.Uat:
                    return "http://download.statsvendor.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/uat.release.json";
                case EnvironmentType.Test:
                        return "http://download.statsvendor.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/test.release.json";
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// Production uses https with a www host, while Uat and Test use http with the environment
        /// name as the subdomain.
        /// </summary>
        private static string GetDefaultWebcastUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://www.gamecast.example";
                case EnvironmentType.Uat:
                    return "http://uat.gamecast.example";
                case EnvironmentType.Test:
                    return "http://test.gamecast.example";
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// Writes into the dictionary it is given instead of returning values, so it must run after
        /// the constructor has built that dictionary.
        /// </summary>
        private static void AddGraylogConfiguration(EnvironmentType envType, Dictionary<string ,object> configStorage)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                case EnvironmentType.Uat:
                    {
                        // Production and Uat share the same Graylog host, port and credentials.
                        configStorage["GraylogHostName"] = "https://graylog-livestats.prod.aws.statsvendor.example";
                        configStorage["GraylogPort"] = 12202;
                        configStorage["GraylogUserName"] = "admin";
                        configStorage["GraylogPassword"] = "<graylog-password>";
                        break;
                    }
                case EnvironmentType.Test:
                    // Test adds no Graylog keys, so reads for them report not found and
                    // GetValueOrDefault returns the caller's fallback.
                    break;
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }
    }

}
