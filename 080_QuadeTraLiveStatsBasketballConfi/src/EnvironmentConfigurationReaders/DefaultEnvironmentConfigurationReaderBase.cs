/*
 * Builds a fixed set of default configuration values for one environment, league and application
 * kind, and serves typed lookups from it. A derived reader gives league- and application-specific
 * answers through the abstract hooks. The constructor calls every hook and feeds the results into
 * the grouped DefaultEnvironmentConfigurations builders. It then merges each group into one
 * dictionary. Lookups cast the stored object to the requested type and ignore any section
 * argument. A static helper picks the feature defaults using the same league and application rules
 * as the reader factory.
 */
using System;
using System.Collections.Generic;
using DefaultEnvironmentConfigurations = QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders
{
    public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
    {
        /// <summary>
        /// Merged key-to-value map, built once by the constructor and never reassigned. Values are
        /// stored as object, so the type a caller asks for must match the type a group stored.
        /// </summary>
        protected readonly Dictionary<string, object> DefaultValues;

        /// <summary>
        /// Each derived reader answers these hooks. All of them are called from this base
        /// constructor before the derived constructor body runs, so an override must not rely on
        /// state that the derived constructor would set.
        /// </summary>
        protected abstract string GetAutoUpdaterBaseUri(IApplicationMetadata applicationMetadata);
        protected abstract string GetRemoteDataStoreApplicationKey();
        protected abstract string GetEulaBaseUrl(EnvironmentType envType);
        protected abstract string GetApplicationSource();
        protected abstract bool IsEulaSigningEnabled();
        protected abstract bool IsStreamKeyAuthenticationEnabled();
        protected abstract bool IsUserAuthenticationEnabled();
        protected abstract bool IsGrantedFixturesListingEnabled();
        /// <summary>
        /// The user authentication values are requested even when IsUserAuthenticationEnabled
        /// returns false; the LiveStats FIBA reader answers them with empty strings.
        /// </summary>
        protected abstract string UserAuthenticationAudience(EnvironmentType environment);
        protected abstract string UserAuthenticationClientId(EnvironmentType environment);
        protected abstract string UserAuthenticationDomain(EnvironmentType environment);
        protected abstract string UserAuthenticationTokenExchangeDomain(EnvironmentType environment);
        protected abstract string UserAuthenticationLoginOutcomeUrl(EnvironmentType environment);
        protected abstract string UserAuthenticationOrganization(EnvironmentType environment);
        protected abstract string UserAuthenticationScope(EnvironmentType environment);
        protected abstract bool IsPostGameEditsEnabled();
        protected abstract bool IsPostGameEditsAllowedOnlyWithLicense();
        protected abstract string GetDefaultWebcastUrl(EnvironmentType envType);
        protected abstract bool IsStatisticianNetworkEnabled();
        protected abstract bool IsAutomaticDataWareHousePortChangeEnabled();
        protected abstract bool IsInVenueFeedEnabled();
        protected abstract bool AreSupportLinksEnabled();
        protected abstract string SupportUrl();
        protected abstract string UserManualUrl();
        protected abstract bool IsLanguageSelectorEnabled();
        protected abstract bool IsTrainingGameEnabled(EnvironmentType envType);
        protected abstract bool IsStatsEnginePublishingEnabled();
        protected abstract bool IsPlatformPublishingEnabled();
        protected abstract bool IsScoreboardInterfaceEnabled();
        protected abstract bool IsReportsStoreEnabled();
        protected abstract bool IsPrematchRefreshEnabled();
        protected abstract bool IsAutomaticPrematchMismatchCheckEnabled();
        protected abstract bool IsRemoteDataStoreEnabled();
        protected abstract bool IsStatisticianIdentityPersisted();


        /// <summary>
        /// Calls the hooks in a fixed order and merges each group's values. If any hook or group
        /// builder throws, as the shown readers do for an unsupported environment type, no reader
        /// is created.
        /// </summary>
        protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironmentBase environment, League league, IApplicationMetadata applicationMetadata)
        {
            // Read once and passed to every environment-dependent hook and group, so all values
            // describe the same environment.
            var envType = environment.Details.Type;
            var defaultValues = new Dictionary<string, object>();
            // Merge order matters because Add overwrites existing keys. If two groups share a key,
            // the group merged later wins, so a key set here and again by
            // SensitiveDataConfiguration would end up with the latter's value.
            defaultValues.Add(DefaultEnvironmentConfigurations.InfrastructureConfigurations.Values);
            defaultValues.Add(DefaultEnvironmentConfigurations.InstrumentationConfigurations.Values);
            // This is the only group given the league and the application type directly. Its
            // training game flag depends on the environment type and is false for Production in
            // both shown readers.
            defaultValues.Add(DefaultEnvironmentConfigurations.DataStoresConfigurations.Values(
                environment,
                league,
                applicationMetadata.ApplicationType,
                GetRemoteDataStoreApplicationKey(),
                IsRemoteDataStoreEnabled(),
                IsPostGameEditsEnabled(),
                IsPostGameEditsAllowedOnlyWithLicense(),
                IsTrainingGameEnabled(envType)));
            defaultValues.Add(DefaultEnvironmentConfigurations.StatsEngineConfigurations.Values(
                IsStatsEnginePublishingEnabled(),
                envType,
                GetDefaultWebcastUrl(envType),
                IsAutomaticDataWareHousePortChangeEnabled(),
                IsStatisticianNetworkEnabled()
            ));
            defaultValues.Add(DefaultEnvironmentConfigurations.InVenueFeedConfigurations.Values(envType, IsInVenueFeedEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.AutoUpdaterConfigurations.Values(envType, GetAutoUpdaterBaseUri(applicationMetadata)));
            defaultValues.Add(DefaultEnvironmentConfigurations.InstantMessagingConfigurations.Values(envType));
            defaultValues.Add(DefaultEnvironmentConfigurations.EulaConfigurations.Values(GetEulaBaseUrl(envType), IsEulaSigningEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.TestingConfigurations.Values);
            // IsPlatformPublishingEnabled is asked once here for the heartbeat group and again for
            // the publisher group, so both see the same flag while the override returns a
            // constant.
            defaultValues.Add(DefaultEnvironmentConfigurations.HeartbeatConfigurations.Values(IsPlatformPublishingEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.PublisherConfigurations.Values(envType, GetApplicationSource(), IsPlatformPublishingEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.PrematchConfigurations.Values(IsPrematchRefreshEnabled(), IsAutomaticPrematchMismatchCheckEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.WebapiConfigurations.Values(envType));
            defaultValues.Add(DefaultEnvironmentConfigurations.AuthenticationConfiguration.Values(
                IsStreamKeyAuthenticationEnabled(),
                IsUserAuthenticationEnabled(),
                IsGrantedFixturesListingEnabled(),
                UserAuthenticationAudience(envType),
                UserAuthenticationClientId(envType),
                UserAuthenticationDomain(envType),
                UserAuthenticationTokenExchangeDomain(envType),
                UserAuthenticationLoginOutcomeUrl(envType),
                UserAuthenticationOrganization(envType),
                UserAuthenticationScope(envType)));
            defaultValues.Add(DefaultEnvironmentConfigurations.ZalvimexFeedConfiguration.Values(IsScoreboardInterfaceEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.ErrorReportsConfiguration.Values());
            defaultValues.Add(DefaultEnvironmentConfigurations.ReportsStoreConfigurations.Values(envType, IsReportsStoreEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.DataPlatformConfiguration.Values());
            defaultValues.Add(DefaultEnvironmentConfigurations.SupportConfigurations.Values(
                AreSupportLinksEnabled(),
                SupportUrl(),
                UserManualUrl(),
                IsLanguageSelectorEnabled()));
            defaultValues.Add(DefaultEnvironmentConfigurations.ApplicationRemoteConfiguration.Values());
            defaultValues.Add(DefaultEnvironmentConfigurations.SynchronizationConfiguration.Values());
            // The first argument is fixed to true for every reader; only the statistician identity
            // flag comes from the derived class.
            defaultValues.Add(DefaultEnvironmentConfigurations.SensitiveDataConfiguration.Values(
                true,
                IsStatisticianIdentityPersisted()));
            this.DefaultValues = defaultValues;
            // Runs after DefaultValues is assigned and receives that same dictionary instance, so
            // any keys it writes become readable through the lookup methods.
            DefaultEnvironmentConfigurations.GraylogConfigurations.Add(envType, this.DefaultValues);
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            // Falls back only when the key is missing. A present key whose value cannot be cast to
            // T still throws from TryGetValue instead of returning defaultValue.
            return TryGetValue(key, out T value) ? value : defaultValue;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // A null key makes the dictionary throw ArgumentNullException; a missing key yields
            // default(T) and false.
            if (DefaultValues.TryGetValue(key, out var intermediateValue))
            {
                // Direct cast, not a conversion. A boxed int read as long throws
                // InvalidCastException, and a stored null read as a non-nullable value type throws
                // NullReferenceException.
                value = (T)intermediateValue;
                return true;
            }

            value = default;
            return false;
        }

        /// <summary>
        /// The section is ignored, so passing any section with key k and default d returns the same
        /// as the two-argument call with k and d. Keys are not scoped by section.
        /// </summary>
        public T GetValueOrDefault<T>(string section, string key, T defaultValue)
        {
            return GetValueOrDefault(key, defaultValue);
        }

        /// <summary>
        /// Gives the same result as the two-argument GetValueOrDefault.
        /// </summary>
        public T UseDefaultReaderValue<T>(string key, T defaultValue)
        {
            return GetValueOrDefault(key, defaultValue);
        }

        /// <summary>
        /// The section is ignored here too; only the key decides the lookup.
        /// </summary>
        public bool TryGetValue<T>(string section, string key, out T value)
        {
            return TryGetValue(key, out value);
        }

        /// <summary>
        /// Static, so callers get feature defaults without building a reader. It follows the same
        /// league and application branches as EnvironmentConfigurationReaderFactory and throws
        /// ArgumentOutOfRangeException for Altavan with Scoresheet and for any other league. Each
        /// call returns a new FeatureConfiguration from the chosen reader.
        /// </summary>
        public static FeatureConfiguration GetDefaultFeatureConfiguration(League league, ApplicationType applicationType)
        {
            return applicationType switch
            {
                ApplicationType.Scoresheet => league switch
                {
                    League.Fiba => EnvironmentConfigurationReaders.Scoresheet.FibaDefaultEnvironmentConfigReader
                        .GetFeatureConfiguration(),
                    _ => throw new ArgumentOutOfRangeException(nameof(league), league, null)
                },
                _ => league switch
                {
                    League.Fiba => EnvironmentConfigurationReaders.LiveStats.FibaDefaultEnvironmentConfigReader
                        .GetFeatureConfiguration(),
                    League.Altavan => EnvironmentConfigurationReaders.LiveStats.AltavanDefaultEnvironmentConfigReader
                        .GetFeatureConfiguration(),
                    _ => throw new ArgumentOutOfRangeException(nameof(league), league, null)
                }
            };
        }
        
    }
}
