using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    /// <summary>
    /// The basketball settings of the single-reader environments (LiveStatsEnvironment of this part, the
    /// ALTAVAN and ALTAVEL servers): the base settings plus the basketball services, EULA, feature and
    /// archive settings. Each key is read in Load, written in Save and listed in GetAllConfigurationValues.
    /// </summary>
    public class EnvironmentConfiguration : EnvironmentConfigurationBase
    {
        public FeatureConfiguration FeatureConfiguration { get; private set; }

        public bool RemoteFeatureConfigurationEnabled { get; private set; }

        public string RemoteFeatureConfigurationUrl { get; private set; }

        public string EulaHashUrl { get; private set; }

        public string EulaContentUrl { get; private set; }

        public bool OverrideExistingGamesAndEventStreamCaching { get; private set; }

        public TimeSpan TimeToKeepArchivedSeGame { get; private set; }

        public TimeSpan TimeToKeepArchivedManualGame { get; private set; }

        public string StatsEngineRestServiceHost { get; private set; }

        public string StatsEngineLiveStreamServiceHost { get; private set; }

        public TimeSpan PreMatchTestRunnerTimeout { get; private set; }

        public TimeSpan PreMatchDataClientTimeout { get; private set; }

        public TimeSpan StatsEngineAuthenticationTimeout { get; private set; }

        public string InstantMessagingApiUrl { get; private set; }

        public string InVenueFeedAccessSyncUrl { get; private set; }

        public string InVenueFeedAccessLastUpdateTimeUrl { get; private set; }

        public string AutoUpdaterInternalServiceBaseUrl { get; private set; }

        public string StatisticianNetworkBaseUrl { get; private set; }

        public string WebcastUrl { get; private set; }

        public void SetFeatureConfiguration(FeatureConfiguration featureConfiguration)
        {
            FeatureConfiguration = featureConfiguration;
        }

        public override void Load(IConfigurationReader reader)
        {
            base.Load(reader);
            FeatureConfiguration = reader.GetValueOrDefault(nameof(FeatureConfiguration), FeatureConfiguration);
            RemoteFeatureConfigurationEnabled = reader.GetValueOrDefault(nameof(RemoteFeatureConfigurationEnabled), RemoteFeatureConfigurationEnabled);
            RemoteFeatureConfigurationUrl = reader.GetValueOrDefault(nameof(RemoteFeatureConfigurationUrl), RemoteFeatureConfigurationUrl);
            EulaHashUrl = reader.GetValueOrDefault(nameof(EulaHashUrl), EulaHashUrl);
            EulaContentUrl = reader.GetValueOrDefault(nameof(EulaContentUrl), EulaContentUrl);
            OverrideExistingGamesAndEventStreamCaching = reader.GetValueOrDefault(nameof(OverrideExistingGamesAndEventStreamCaching), OverrideExistingGamesAndEventStreamCaching);
            TimeToKeepArchivedSeGame = reader.GetValueOrDefault(nameof(TimeToKeepArchivedSeGame), TimeToKeepArchivedSeGame);
            TimeToKeepArchivedManualGame = reader.GetValueOrDefault(nameof(TimeToKeepArchivedManualGame), TimeToKeepArchivedManualGame);
            StatsEngineRestServiceHost = reader.GetValueOrDefault(nameof(StatsEngineRestServiceHost), StatsEngineRestServiceHost);
            StatsEngineLiveStreamServiceHost = reader.GetValueOrDefault(nameof(StatsEngineLiveStreamServiceHost), StatsEngineLiveStreamServiceHost);
            PreMatchTestRunnerTimeout = reader.GetValueOrDefault(nameof(PreMatchTestRunnerTimeout), PreMatchTestRunnerTimeout);
            PreMatchDataClientTimeout = reader.GetValueOrDefault(nameof(PreMatchDataClientTimeout), PreMatchDataClientTimeout);
            StatsEngineAuthenticationTimeout = reader.GetValueOrDefault(nameof(StatsEngineAuthenticationTimeout), StatsEngineAuthenticationTimeout);
            InstantMessagingApiUrl = reader.GetValueOrDefault(nameof(InstantMessagingApiUrl), InstantMessagingApiUrl);
            InVenueFeedAccessSyncUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessSyncUrl), InVenueFeedAccessSyncUrl);
            InVenueFeedAccessLastUpdateTimeUrl = reader.GetValueOrDefault(nameof(InVenueFeedAccessLastUpdateTimeUrl), InVenueFeedAccessLastUpdateTimeUrl);
            AutoUpdaterInternalServiceBaseUrl = reader.GetValueOrDefault(nameof(AutoUpdaterInternalServiceBaseUrl), AutoUpdaterInternalServiceBaseUrl);
            StatisticianNetworkBaseUrl = reader.GetValueOrDefault(nameof(StatisticianNetworkBaseUrl), StatisticianNetworkBaseUrl);
            WebcastUrl = reader.GetValueOrDefault(nameof(WebcastUrl), WebcastUrl);
        }

        public override void Save(IConfigurationWriter writer)
        {
            base.Save(writer);
            writer.WriteValue(nameof(FeatureConfiguration), FeatureConfiguration);
            writer.WriteValue(nameof(RemoteFeatureConfigurationEnabled), RemoteFeatureConfigurationEnabled);
            writer.WriteValue(nameof(OverrideExistingGamesAndEventStreamCaching), OverrideExistingGamesAndEventStreamCaching);
        }

        public override IDictionary<string, string> GetAllConfigurationValues()
        {
            var values = base.GetAllConfigurationValues();
            foreach (var keyValuePair in GetDeclaredPublicPropertyValues(typeof(EnvironmentConfiguration)))
            {
                values[keyValuePair.Key] = keyValuePair.Value;
            }

            return values;
        }
    }
}
