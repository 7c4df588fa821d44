/*
 * Builds the default configuration values for one environment. The constructor hands league,
 * auto-updater, application-key and EULA settings to the base class, then SetDefaults adds the
 * release-notes URL, the feature configuration and the remote feature-configuration URL. The two
 * URLs are chosen by the environment's type, so an unsupported type makes construction throw.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    /// <summary>
    /// Default values for configuration.
    /// </summary>
    public class DefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
    {
        /// <summary>
        /// Passed unchanged to the base class by both constructors.
        /// </summary>
        private const string ApplicationKey = "<application-key>";
        private const string AutoUpdaterRunnerBaseUri = "http://download.vendor.example/MultiSportLiveStats/";
        /// <summary>
        /// The EULA location sits under the same runner base path, in the LiveStats.ALTAVEL folder.
        /// </summary>
        private const string EulaBaseUrl = "http://download.vendor.example/MultiSportLiveStats/LiveStats.ALTAVEL/";

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultEnvironmentConfigurationReader" /> class.
        /// </summary>
        public DefaultEnvironmentConfigurationReader(QuadeTra.LiveStats.Basketball.Configuration.LiveStatsEnvironment environment)
            : base(environment,
            League.Altavel,
            GetAutoUpdaterBaseUri(environment.ApplicationMetadata.AutoUpdateDirectory),
            AutoUpdaterRunnerBaseUri,
            ApplicationKey,
            EulaBaseUrl)
        {
            // SetDefaults runs only after the base constructor has finished, so DefaultValues is
            // available to it.
            SetDefaults(environment);
        }

        #region .ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultEnvironmentConfigurationReader" /> class.
        /// </summary>
        protected DefaultEnvironmentConfigurationReader(QuadeTra.LiveStats.Basketball.Configuration.LiveStatsEnvironment environment, string autoUpdaterBaseUri)
            : base(environment,
            League.Altavel,
            autoUpdaterBaseUri: autoUpdaterBaseUri,
            autoUpdaterRunnerBaseUri: AutoUpdaterRunnerBaseUri,
            applicationKey: ApplicationKey,
            eulaBaseUri: EulaBaseUrl)
        {
            SetDefaults(environment);
        }
        #endregion

        #region Private methods
        private void SetDefaults(LiveStatsEnvironmentBase environment)
        {
            // GetReleaseNotesApiUrl is evaluated first. For an environment type other than
            // Production, Uat or Test it throws NotSupportedException, and the feature
            // configuration is never added.
            DefaultValues.Add("ReleaseNotesServiceUrl", GetReleaseNotesApiUrl(environment.Details.Type));
            DefaultValues.Add("FeatureConfiguration", new FeatureConfiguration
            {
                #region Custom configuration

                AclInVenueFeedEnabled = false,
                AutomaticPortChangeEnabled = true,
                InternalAutoUpdaterUrlEnabled = true,
                UseOrderNumberAsActionNumberForStatsEngine = true,
                UseNewStatsEngineAddresses = false,
                ScoreboardInterfaceConfiguration = new ScoreboardInterfaceConfiguration
                {
                    InterfaceEnabled = true,
                    AutomaticClockEnabled = true,
                    ScoreFeedEnabled = true,
                    ScoreHubDiscoveryEnabled = true,
                    ScoreMismatchNotificationsEnabled = true,
                    TimeToRaiseScoreMismatchSeconds = 2,
                    TimeToRaiseScoreStatusChangeOnMismatchSeconds = 5,
                },

                #endregion
            });
            DefaultValues.Add("RemoteFeatureConfigurationUrl", GetFeatureConfigurationApiUrl(environment.Details.Type));
        }

        private static string GetReleaseNotesApiUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://rns.basketball.vendor.example/api/basketball/altavel/release-notes";
                case EnvironmentType.Uat:
                    return "https://rns.uat.basketball.vendor.example/api/basketball/altavel/release-notes";
                case EnvironmentType.Test:
                    return "https://rns.ci.basketball.vendor.example/api/basketball/altavel/release-notes";
                default:
                    throw new System.NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        private static string GetFeatureConfigurationApiUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://features-altavel.basketball.vendor.example/livestats/";
                // Uat and Test both resolve to the same feature-configuration endpoint. Only
                // Production differs.
                case EnvironmentType.Uat:
                    return "https://features-altavel.ci.basketball.vendor.example/livestats/";
                case EnvironmentType.Test:
                    return "https://features-altavel.ci.basketball.vendor.example/livestats/";
                default:
                    throw new System.NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        /// <summary>
        /// Appends the directory and a trailing slash to the runner base. For the metadata's
        /// "LiveStats.ALTAVEL" directory this gives the runner base followed by
        /// "LiveStats.ALTAVEL/".
        /// </summary>
        private static string GetAutoUpdaterBaseUri(string directory)
        {
            return AutoUpdaterRunnerBaseUri + directory + "/";
        }
        #endregion
    }
}
