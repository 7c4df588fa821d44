/*
 * Answers configuration lookups in two layers: a key found in DefaultValues wins, and any other
 * key falls through to the stage defaults reader built from the same environment. Section names
 * are ignored, so every key lives in one flat namespace. The stage is worked out from the
 * environment type in the constructor, so an unsupported type fails when the reader is built
 * rather than at lookup.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    /// <summary>
    /// Built-in defaults of a single-reader basketball environment (the ALTAVAN and ALTAVEL servers) for
    /// the Production, Uat and Test stages: the update, EULA and application-key values of the product, the
    /// sport id of basketball (as 080's publisher defaults give it) and the keys a product reader adds to
    /// DefaultValues, else the stage defaults of DefaultEnvironmentConfigurationReader.
    /// </summary>
    public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
    {
        private readonly DefaultEnvironmentConfigurationReader defaults;

        /// <summary>
        /// Protected and mutable, so a derived reader can add or overwrite keys after this
        /// constructor runs; any entry here hides the same key in defaults.
        /// </summary>
        protected readonly Dictionary<string, object> DefaultValues;

        protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironment environment, League league, string autoUpdaterBaseUri,
            string autoUpdaterRunnerBaseUri, string applicationKey, string eulaBaseUri)
        {
            League = league;
            // Computed first, so an unsupported environment type throws before either layer is
            // built.
            var stage = Stage(environment.Details.Type);

            defaults = new DefaultEnvironmentConfigurationReader(environment);
            // No separator is inserted between a base URI and the stage file: with stage "uat" the
            // service URL is the base URI followed directly by uat.release.json, so each base URI
            // needs its own trailing slash.
            DefaultValues = new Dictionary<string, object>
            {
                { "PreMatchTestRunnerTimeout", 30.Seconds() },
                { "PreMatchDataClientTimeout", 100.Seconds() },
                { "TimeToKeepArchivedSeGame", TimeSpan.FromDays(7) },
                { "TimeToKeepArchivedManualGame", TimeSpan.FromDays(30) },
                { "AutoUpdaterServiceBaseUrl", $"{autoUpdaterBaseUri}{stage}.release.json" },
                { "AutoUpdaterBootstrapperUrl", $"{autoUpdaterRunnerBaseUri}LiveStats.AutoUpdater.Windows.Runner/{stage}.release.json" },
                { "ApplicationKey", applicationKey },
                { "EulaContentUrl", eulaBaseUri + "eula" },
                { "EulaHashUrl", eulaBaseUri + "eula/hash" },
                { "RemoteFeatureConfigurationEnabled", false },
                { "SportId", 4 }
            };
        }

        protected League League { get; }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            return TryGetValue(key, out T value) ? value : defaultValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            if (DefaultValues.TryGetValue(key, out var entryValue))
            {
                // The cast is not checked against T. Asking for a type other than the stored one,
                // such as int for a TimeSpan entry, throws InvalidCastException instead of
                // returning false.
                value = (T)entryValue;
                return true;
            }

            return defaults.TryGetValue(key, out value);
        }

        public T GetValueOrDefault<T>(string section, string key, T defaultValue) => GetValueOrDefault(key, defaultValue);

        public bool TryGetValue<T>(string section, string key, out T value) => TryGetValue(key, out value);

        private static string Stage(EnvironmentType envType) => envType switch
        {
            EnvironmentType.Production => "prod",
            EnvironmentType.Uat => "uat",
            EnvironmentType.Test => "test",
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
        };

    }
}
