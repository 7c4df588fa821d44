/*
 * Supplies the built-in default settings for an environment as a flat, in-memory configuration
 * reader. The constructor builds every default at once. Storage database files go under the
 * environment's storage directory, and service addresses and keys depend on the environment type,
 * so an unsupported type fails during construction. Keys are EnvironmentConfiguration property
 * names, so EnvironmentConfiguration.Load can use this reader as its fallback source. Reads ignore
 * the section and cast the stored object straight to the requested type. Building it needs
 * AppConfig.AppStartupConfig to be set already, which ApplicationMetadataBase does.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    using QuadeTra.LiveStats.Configuration.Environments;
    using QuadeTra.LiveStats.Configuration.Persistence;
    using QuadeTra.LiveStats.Utils.Extensions;

    using static QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;

    [Guid("D8C55568-B3B7-4C4D-A134-B488BCBBC896")]
    public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
    {
        /// <summary>
        /// File names only; the constructor joins each with the environment's StorageDirectoryPath
        /// to give a full database path.
        /// </summary>
        private const string EventStoreDbName = "EventStore.db";
        private const string LocalDataDbName = "LocalData.db";
        private const string LicenseStoreDbName = "LicenseStore.db";
        /// <summary>
        /// Each value is boxed with a fixed runtime type, and callers must ask for exactly that
        /// type, for example int for WebHostPortNumber.
        /// </summary>
        protected readonly Dictionary<string, object> DefaultValues;

        /// <summary>
        /// Each helper below runs here once, so values derived from the environment type are fixed
        /// for the reader's lifetime.
        /// </summary>
        protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironment environment)
        {
            var envType = environment.Details.Type;
            DefaultValues = new Dictionary<string, object>
            {
                {nameof(EnvironmentConfiguration.WebHostPortNumber), 8101},
                {nameof(EnvironmentConfiguration.CefRemoteDebuggingPortNumber), default(int?)},
                {nameof(EnvironmentConfiguration.IsBindingOnAnyNetworkInterfaceEnabled), false},
                {nameof(EnvironmentConfiguration.PowerSupplyStatusQueryInterval), 10},
                {nameof(EnvironmentConfiguration.IsInstrumentationLoggingEnabled), false},
                {
                    nameof(EnvironmentConfiguration.EventStoreDatabaseName),
                    Path.Combine(environment.StorageDirectoryPath, EventStoreDbName)
                },
                {
                    nameof(EnvironmentConfiguration.LocalDataDatabaseName),
                    Path.Combine(environment.StorageDirectoryPath, LocalDataDbName)
                },
                {
                    nameof(EnvironmentConfiguration.LicenseStoreDatabaseName),
                    Path.Combine(environment.StorageDirectoryPath, LicenseStoreDbName)
                },
                {
                    nameof(EnvironmentConfiguration.DataWareHouseRestServiceHost),
                    GetDefaultDwhRestServiceAddress(envType)
                },
                {
                    nameof(EnvironmentConfiguration.DataWareHouseLiveStreamServiceHost),
                    GetDefaultLiveStreamServiceAddress(envType)
                },
                {
                    nameof(EnvironmentConfiguration.DataWareHouseLiveStreamPort),
                    8000
                },
                {
                    nameof(EnvironmentConfiguration.DataWareHousePreMatchServiceHost),
                    "https://pmcapi.wh.example/"
                },
                {nameof(EnvironmentConfiguration.TimeBeforeConnectingToStatsEngine), 30.Minutes()},
                {nameof(EnvironmentConfiguration.TvFeedListenerPort), 7677},
                {nameof(EnvironmentConfiguration.InVenueFeedAutoStart), false},
                {nameof(EnvironmentConfiguration.IsAutoUpdaterEnabled), true},
                {
                    nameof(EnvironmentConfiguration.AutoUpdaterServiceBaseUrl),
                    GetAutoUpdaterServiceBaseUrl(envType)
                },
                {
                    nameof(EnvironmentConfiguration.AutoUpdaterBootstrapperUrl),
                    GetAutoUpdaterBootstrapperUrl(envType)
                },
                {
                    nameof(EnvironmentConfiguration.RemoteDataStoreApplicationKey),
                    GetRemoteDataStoreAppKey(envType)
                },
                {
                    nameof(EnvironmentConfiguration.RemoteDataStoreUrl),
                    GetDefaultRemoteStoreUrl(envType)
                },
                {
                    nameof(EnvironmentConfiguration.ReportStorageServiceUrl),
                    GetReportStorageServiceUrl(envType)
                },
                {
                    nameof(EnvironmentConfiguration.ReportStorageServiceApiKey),
                    GetReportStorageServiceApiKey(envType)
                },
                {
                    nameof(EnvironmentConfiguration.FeatureToggleUrl),
                    GetFeatureToggleUrl(envType)
                },
                {
                    nameof(EnvironmentConfiguration.FeatureToggle),
                    FeatureToggle.Default()
                },
                {
                    nameof(EnvironmentConfiguration.LicensingBaseUrl),
                    GetLicensingUrl(envType)
                }
            };

            // Added after the initializer, so these logging keys live only as string keys and have
            // no matching EnvironmentConfiguration property in this file.
            AddGraylogConfiguration(DefaultValues);
        }

        /// <summary>
        /// Defaults have no sections, so the section argument is discarded and lookup is by key
        /// alone.
        /// </summary>
        public bool TryGetValue<T>(string section, string key, out T value) => TryGetValue(key, out value);

        public bool TryGetValue<T>(string key, out T value)
        {
            if (DefaultValues.TryGetValue(key, out var untypedValue))
            {
                // The cast is an exact unboxing: a stored int read as long, or a null read as a
                // non-nullable type, throws instead of returning false.
                value = (T) untypedValue;
                return true;
            }

            value = default;
            return false;
        }

        /// <summary>
        /// Falls back only when the key is absent; a present key of the wrong type still throws
        /// from the cast.
        /// </summary>
        public T GetValueOrDefault<T>(string key, T defaultValue)
            => TryGetValue(key, out T value) ? value : defaultValue;

        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
            => GetValueOrDefault(key, defaultValue);

        /// <summary>
        /// The indexer overwrites, so calling this again on the same dictionary replaces the
        /// entries instead of throwing on duplicate keys.
        /// </summary>
        private void AddGraylogConfiguration(Dictionary<string, object> configStorage)
        {
            configStorage["GraylogHostName"] = "https://graylog-https.gen.volleyball.example/gelf";
            configStorage["GraylogPassword"] = ByteDecrypter.Decrypt(Key.Graylog);
            configStorage["GraylogUserName"] = "LogWriter";
            configStorage["GraylogPort"] = 8080;
        }

        /// <summary>
        /// Host names put GetHostNameInfix(true) for the environment type between a fixed subdomain
        /// prefix and the domain, so each environment gets its own host.
        /// </summary>
        private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType)
            => "https://stats." + envType.GetHostNameInfix(true) +
               "volleyball.example/stream/prematch/";

        private static string GetDefaultRemoteStoreUrl(EnvironmentType envType)
            => "https://lvos." + envType.GetHostNameInfix(true) + "volleyball.example";

        private static string GetDefaultLiveStreamServiceAddress(EnvironmentType envType)
            => "stream." + envType.GetHostNameInfix(true) + "volleyball.example";

        /// <summary>
        /// Reads the static startup ApplicationId, which throws if AppConfig.AppStartupConfig has
        /// not been set before this reader is built.
        /// </summary>
        private static string GetAutoUpdaterServiceBaseUrl(EnvironmentType envType)
            => "https://download.volleyball.example/" + AppConfig.AppStartupConfig.ApplicationId + "/" +
               envType.GetShortName(false) + ".release.json";

        private static string GetAutoUpdaterBootstrapperUrl(EnvironmentType envType)
            => "https://download.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/" +
               envType.GetShortName(false) + ".release.json";

        /// <summary>
        /// Only Test, Uat and Production get a decrypted key; any other type gets a fixed message
        /// string instead of an exception.
        /// </summary>
        private static string GetRemoteDataStoreAppKey(EnvironmentType envType)
            => envType switch
               {
                   Test => ByteDecrypter.Decrypt(Key.RemoteDataStore_CI),
                   Uat => ByteDecrypter.Decrypt(Key.RemoteDataStore_UAT),
                   Production => ByteDecrypter.Decrypt(Key.RemoteDataStore_PROD),
                   _ => "Remote data store app key not founded"
               };

        private static string GetReportStorageServiceUrl(EnvironmentType envType)
            => "https://pdf." + envType.GetHostNameInfix(true) +
               "volleyball.example/vlb-" + envType.GetShortName(true) + "-s3-euwest1-rgs-reports-pdf/";

        /// <summary>
        /// Unlike the data store key, an unmatched type throws NotSupportedException here, which
        /// makes the whole constructor fail for types other than Test, Uat and Production.
        /// </summary>
        private static string GetReportStorageServiceApiKey(EnvironmentType envType)
            => envType switch
               {
                   Test => ByteDecrypter.Decrypt(Key.ReportStorage_CI),
                   Uat => ByteDecrypter.Decrypt(Key.ReportStorage_UAT),
                   Production => ByteDecrypter.Decrypt(Key.ReportStorage_PROD),
                   _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
               };

        private static string GetFeatureToggleUrl(EnvironmentType envType)
            => "https://features." + envType.GetHostNameInfix(true) + "volleyball.example/livestats/";

        /// <summary>
        /// Passes false to GetHostNameInfix, unlike the other host builders, and uses a different
        /// domain.
        /// </summary>
        private static string GetLicensingUrl(EnvironmentType envType)
            => "https://license." + envType.GetHostNameInfix(false) + "example/api/license/";
    }
}
