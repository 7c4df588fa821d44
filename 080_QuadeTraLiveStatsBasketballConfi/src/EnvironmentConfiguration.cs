using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    /// <summary>
    /// The basketball settings on top of the base configuration. Each key is read in Load and
    /// written in Save under its property name; a key the readers lack leaves the value unchanged.
    /// </summary>
    public sealed class EnvironmentConfiguration : EnvironmentConfigurationBase
    {
        public string WebcastUrl { get; private set; }

        public string StatisticianNetworkBaseUrl { get; private set; }

        public bool ExposeUI { get; private set; }

        public string AutoUpdaterInternalServiceBaseUrl { get; private set; }

        public string InVenueFeedAccessSyncUrl { get; private set; }

        public string InVenueFeedAccessLastUpdateTimeUrl { get; private set; }

        public string InstantMessagingApiUrl { get; private set; }

        public string EulaContentUrl { get; private set; }

        public string EulaHashUrl { get; private set; }

        public TimeSpan StatsEngineAuthenticationTimeout { get; private set; }

        public TimeSpan PreMatchTestRunnerTimeout { get; private set; }

        public TimeSpan PreMatchDataClientTimeout { get; private set; }

        public TimeSpan TimeToKeepArchivedSeGame { get; private set; }

        public TimeSpan TimeToKeepArchivedManualGame { get; private set; }

        public bool OverrideExistingGamesAndEventStreamCaching { get; private set; }

        public bool RemoteFeatureConfigurationEnabled { get; private set; }

        public string RemoteFeatureConfigurationUrl { get; private set; }

        /// <summary>
        /// The feature switches; the defaults reader supplies them, and a remote configuration
        /// fetched at start can replace them.
        /// </summary>
        public FeatureConfiguration FeatureConfiguration { get; private set; }

        public void SetFeatureConfiguration(FeatureConfiguration featureConfiguration)
        {
            FeatureConfiguration = featureConfiguration;
        }

        public override void Load(IConfigurationReader reader)
        {
            base.Load(reader);
            WebcastUrl = reader.GetValueOrDefault(nameof(WebcastUrl), WebcastUrl);
            StatisticianNetworkBaseUrl = reader.GetValueOrDefault(nameof(StatisticianNetworkBaseUrl), StatisticianNetworkBaseUrl);
            ExposeUI = reader.GetValueOrDefault(nameof(ExposeUI), ExposeUI);
            AutoUpdaterInternalServiceBaseUrl = reader.GetValueOrDefault(nameof(AutoUpdaterInternalServiceBaseUrl), AutoUpdaterInternalServiceBaseUrl);
            InVenueFeedAccessSyncUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessSyncUrl), InVenueFeedAccessSyncUrl);
            InVenueFeedAccessLastUpdateTimeUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessLastUpdateTimeUrl), InVenueFeedAccessLastUpdateTimeUrl);
            InstantMessagingApiUrl = reader.GetValueOrDefault(nameof(InstantMessagingApiUrl), InstantMessagingApiUrl);
            EulaContentUrl = reader.GetValueOrDefault(nameof(EulaContentUrl), EulaContentUrl);
            EulaHashUrl = reader.GetValueOrDefault(nameof(EulaHashUrl), EulaHashUrl);
            StatsEngineAuthenticationTimeout = reader.GetValueOrDefault(nameof(StatsEngineAuthenticationTimeout), StatsEngineAuthenticationTimeout);
            PreMatchTestRunnerTimeout = reader.GetValueOrDefault(nameof(PreMatchTestRunnerTimeout), PreMatchTestRunnerTimeout);
            PreMatchDataClientTimeout = reader.GetValueOrDefault(nameof(PreMatchDataClientTimeout), PreMatchDataClientTimeout);
            TimeToKeepArchivedSeGame = reader.GetValueOrDefault(nameof(TimeToKeepArchivedSeGame), TimeToKeepArchivedSeGame);
            TimeToKeepArchivedManualGame = reader.GetValueOrDefault(nameof(TimeToKeepArchivedManualGame), TimeToKeepArchivedManualGame);
            OverrideExistingGamesAndEventStreamCaching = reader.GetValueOrDefault(nameof(OverrideExistingGamesAndEventStreamCaching), OverrideExistingGamesAndEventStreamCaching);
            RemoteFeatureConfigurationEnabled = reader.GetValueOrDefault(nameof(RemoteFeatureConfigurationEnabled), RemoteFeatureConfigurationEnabled);
            RemoteFeatureConfigurationUrl = reader.GetValueOrDefault(nameof(RemoteFeatureConfigurationUrl), RemoteFeatureConfigurationUrl);
            FeatureConfiguration = reader.GetValueOrDefault(nameof(FeatureConfiguration), FeatureConfiguration);
        }

        public override void Save(IConfigurationWriter writer)
        {
            base.Save(writer);
            writer.WriteValue(nameof(WebcastUrl), WebcastUrl);
            writer.WriteValue(nameof(StatisticianNetworkBaseUrl), StatisticianNetworkBaseUrl);
            writer.WriteValue(nameof(ExposeUI), ExposeUI);
            writer.WriteValue(nameof(AutoUpdaterInternalServiceBaseUrl), AutoUpdaterInternalServiceBaseUrl);
            writer.WriteValue(nameof(InVenueFeedAccessSyncUrl), InVenueFeedAccessSyncUrl);
            writer.WriteValue(nameof(InVenueFeedAccessLastUpdateTimeUrl), InVenueFeedAccessLastUpdateTimeUrl);
            writer.WriteValue(nameof(InstantMessagingApiUrl), InstantMessagingApiUrl);
            writer.WriteValue(nameof(EulaContentUrl), EulaContentUrl);
            writer.WriteValue(nameof(EulaHashUrl), EulaHashUrl);
            writer.WriteValue(nameof(StatsEngineAuthenticationTimeout), StatsEngineAuthenticationTimeout);
            writer.WriteValue(nameof(PreMatchTestRunnerTimeout), PreMatchTestRunnerTimeout);
            writer.WriteValue(nameof(PreMatchDataClientTimeout), PreMatchDataClientTimeout);
            writer.WriteValue(nameof(TimeToKeepArchivedSeGame), TimeToKeepArchivedSeGame);
            writer.WriteValue(nameof(TimeToKeepArchivedManualGame), TimeToKeepArchivedManualGame);
            writer.WriteValue(nameof(OverrideExistingGamesAndEventStreamCaching), OverrideExistingGamesAndEventStreamCaching);
            writer.WriteValue(nameof(RemoteFeatureConfigurationEnabled), RemoteFeatureConfigurationEnabled);
            writer.WriteValue(nameof(RemoteFeatureConfigurationUrl), RemoteFeatureConfigurationUrl);
        }

        public override IDictionary<string, string> GetAllConfigurationValues()
        {
            var allConfigurationValues = base.GetAllConfigurationValues();
            foreach (var keyValuePair in GetDeclaredPublicPropertyValues(typeof(EnvironmentConfiguration)))
            {
                allConfigurationValues[keyValuePair.Key] = keyValuePair.Value;
            }
            return allConfigurationValues;
        }
    }
}
