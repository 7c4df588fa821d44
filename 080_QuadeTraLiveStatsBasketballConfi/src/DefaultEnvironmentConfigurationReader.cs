/*
 * Builds a fixed, in-memory table of default settings for a live stats deployment when
 * constructed, then answers lookups from that table only. The environment type chooses the host
 * names and URLs through a set of switch helpers, each of which throws NotSupportedException for
 * any type other than Production, Uat or Test. Construction therefore fails early for an
 * unsupported environment. The storage directory and application id of the LiveStatsEnvironment
 * are folded into file paths and URLs. After the constructor finishes, lookups only read the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Utils.Extensions;

// ReSharper disable RedundantAnonymousTypePropertyName

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    public class DefaultEnvironmentConfigurationReader : IConfigurationReader
    {
        /// <summary>
        /// Maps setting keys to boxed defaults of mixed types (int, bool, string, TimeSpan-like
        /// values, or null), so callers must ask for the exact stored type when reading.
        /// </summary>
        private readonly Dictionary<string, object> defaultValues;

        /// <summary>
        /// File names only; the constructor joins them with the environment's storage directory to
        /// form full database paths.
        /// </summary>
        private const string EventStoreDbName = "EventStore.sqlite";
        private const string LocalDataDbName = "LocalData.sqlite";

        public DefaultEnvironmentConfigurationReader(LiveStatsEnvironment environment)
        {
            // Read once and passed to every helper, so all URL defaults in one instance belong to
            // the same environment.
            var envType = environment.Details.Type;

            defaultValues = new Dictionary<string, object>()
            {
                // Web Host
                { "WebHostPortNumber", 8084 },
                { "CefRemoteDebuggingPortNumber", null }, // Remote debugging not available by default
                { "IsBindingOnAnyNetworkInterfaceEnabled", false },

                // Electric box
                { "PowerSupplyStatusQueryInterval", 10 }, // in seconds

                // Sql Database
                { "IsInstrumentationLoggingEnabled", false },


                // StatsD
                { "StatsDHostName", null }, // StatsD disable
                { "StatsDPort", 8125 }, // StatsD default port

                // Database file paths (full path to the storage)
                {"EventStoreDatabaseName", Path.Combine(environment.StorageDirectoryPath, EventStoreDbName)},
                {"LocalDataDatabaseName", Path.Combine(environment.StorageDirectoryPath, LocalDataDbName)},

                // Data warehouse
                {"DataWareHouseRestServiceHost", GetDefaultDwhRestServiceAddress(envType)}, // (including api version)
                {"DataWareHouseLiveStreamServiceHost", GetDefaultDwhLiveStreamHostname(envType)}, 
                {"DataWareHouseLiveStreamPort", 80}, // Default port for streaming
                {"DataWareHousePreMatchServiceHost", "https://pmcapi.wh.vendorhost.example/" },

                // Feed
                {"TimeBeforeConnectingToStatsEngine" , 30.Minutes()}, // Is the amount of time before the ScheduledStartTime of a game to connect it to Stats Engine
                { "TvFeedListenerPort", 7677 },

                // Auto-Updater
                {"IsAutoUpdaterEnabled", true },
                {"AutoUpdaterServiceBaseUrl" , GetDefaultAutoupdaterServiceAddress(environment)},
                {"AutoUpdaterBootstrapperUrl", GetDefaultAutoUpdaterBootstrapperUrl(envType)}, 
                
                // Login
                {"LicensingBaseUrl", GetDefaultLicenceServiceAddress(envType)},
                {"StatisticianNetworkBaseUrl", GetDefaultStatsNetworkServiceAddress(envType)},

                {"WebcastUrl", GetDefaultWebcastUrl(envType) },
                { "ExposeUI", false }
            };

            // Runs after the initializer because the Graylog keys exist only for some environments
            // and are written by indexer into the finished dictionary.
            AddGraylogConfiguration(envType, defaultValues);
        }

        /// <summary>
        /// A key that is present but stored as null returns null, not defaultValue, because
        /// TryGetValue still reports success.
        /// </summary>
        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            if (!TryGetValue(key, out T value))
            {
                return defaultValue;
            }

            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // Only keys set in the constructor are found; every other key, and every Graylog key
            // under Test, takes the false path.
            if (defaultValues.TryGetValue(key, out var defaultValue))
            {
                // Unboxing cast: T must match the stored type exactly, so reading the int port as
                // long throws InvalidCastException, and reading a null entry as a non-nullable
                // value type throws.
                value = (T)defaultValue;
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// The section argument is ignored; lookups are by key alone.
        /// </summary>
        public T GetValueOrDefault<T>(string section, string key, T defaultValue) => GetValueOrDefault(key, defaultValue);

        /// <summary>
        /// The section argument is ignored here as well, so the same key gives the same value in
        /// any section.
        /// </summary>
        public bool TryGetValue<T>(string section, string key, out T value) => TryGetValue(key, out value);

        private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("https://api{0}.wh.vendorhost.example/v1/basketball/stream/prematch/", string.Empty);
                case EnvironmentType.Uat:
                    return string.Format("https://api{0}.wh.vendorhost.example/v1/basketball/stream/prematch/", ".uat");
                case EnvironmentType.Test:
                    return string.Format("https://api{0}.wh.vendorhost.example/v1/basketball/stream/prematch/", ".test");
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }

        /// <summary>
        /// Returns a bare host name with no scheme, unlike the REST address; the port is kept
        /// separately as DataWareHouseLiveStreamPort.
        /// </summary>
        private string GetDefaultDwhLiveStreamHostname(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("live{0}.wh.vendorhost.example", string.Empty);
                case EnvironmentType.Uat:
                    return string.Format("live{0}.wh.vendorhost.example", ".uat");
                case EnvironmentType.Test:
                    return string.Format("live{0}.wh.vendorhost.example", ".test");
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }

        /// <summary>
        /// Uat falls through to the Test case, so both get the ".test" licence host.
        /// </summary>
        private string GetDefaultLicenceServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("http://license{0}.vendorhost.example/api/license/", string.Empty);
                case EnvironmentType.Uat:
                case EnvironmentType.Test:
                    return string.Format("http://license{0}.vendorhost.example/api/license/", ".test");
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }

        /// <summary>
        /// Same grouping as the licence address: Uat and Test share the ".test" host.
        /// </summary>
        private string GetDefaultStatsNetworkServiceAddress(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return string.Format("http://statisticians{0}.webcasthost.example/", string.Empty);
                case EnvironmentType.Uat:
                case EnvironmentType.Test:
                    return string.Format("http://statisticians{0}.webcasthost.example/", ".test");
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }

        /// <summary>
        /// Takes the whole environment rather than only its type because the URL also needs the
        /// application id.
        /// </summary>
        private static string GetDefaultAutoupdaterServiceAddress(LiveStatsEnvironment environment)
        {
            var envType = environment.Details.Type;

            string env;
            switch (envType)
            {
                case EnvironmentType.Production: env = "prod"; break;
                case EnvironmentType.Uat: env = "uat"; break;
                case EnvironmentType.Test: env = "test"; break;
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }

            // E.g. Production with application id X gives
            // ".../MultiSportLiveStats/X/prod.release.json".
            return $"http://download.vendorhost.example/MultiSportLiveStats/{environment.ApplicationMetadata.ApplicationId}/{env}.release.json";
        }
        
        /// <summary>
        /// Same prod/uat/test mapping as the service address, but with a fixed runner folder in
        /// place of the application id.
        /// </summary>
        private static string GetDefaultAutoUpdaterBootstrapperUrl(EnvironmentType envType)
        {
            string env;
            switch (envType)
            {
                case EnvironmentType.Production: env = "prod"; break;
                case EnvironmentType.Uat: env = "uat"; break;
                case EnvironmentType.Test: env = "test"; break;
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }

            return $"http://download.vendorhost.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/{env}.release.json";
        }

        /// <summary>
        /// Production alone uses https; Uat and Test use http subdomains.
        /// </summary>
        private static string GetDefaultWebcastUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://www.webcasthost.example";
                case EnvironmentType.Uat:
                    return "http://uat.webcasthost.example";
                case EnvironmentType.Test:
                    return "http://test.webcasthost.example";
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }

        /// <summary>
        /// Production and Uat share one set of Graylog values; Test adds no keys, so lookups for
        /// them fall back to the caller's default.
        /// </summary>
        private static void AddGraylogConfiguration(EnvironmentType envType, Dictionary<string, object> configStorage)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                case EnvironmentType.Uat:
                    configStorage["GraylogHostName"] = "https://graylog.prod.vendorhost.example";
                    configStorage["GraylogPort"] = 12202;
                    configStorage["GraylogUserName"] = "admin";
                    configStorage["GraylogPassword"] = "<GRAYLOG_PASSWORD>";
                    break;

                case EnvironmentType.Test:
                    // Not provided
                    break;

                // Reached only for an unsupported type, which the earlier helpers in the
                // constructor would already have rejected.
                default:
                    throw new NotSupportedException(string.Format("Environment '{0}' is not supported.", envType));
            }
        }
    }
}
