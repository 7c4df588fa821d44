/*
 * Supplies the default environment settings that the base reader works from. These are the update,
 * runner and EULA addresses, the application key, and entries added to DefaultValues for release
 * notes, feature flags and the remote feature configuration address. Both constructors pass the
 * same fixed values to the base class and then call SetDefaults. The public constructor derives
 * the update address from the metadata's update directory, while the protected one takes an
 * address from a subclass. The release-notes and feature-configuration addresses are chosen by the
 * environment type: Production, Uat or Test.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN
{
    public class DefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
    {
        private const string ApplicationKey = "<application-key>";
        /// <summary>
        /// This is also the prefix of the update address built by GetAutoUpdaterBaseUri. Its
        /// trailing slash is what separates it from the directory name in that join.
        /// </summary>
        private const string AutoUpdaterRunnerBaseUri = "http://autoupdate.example/";

        private const string EulaBaseUrl = "http://autoupdate.example/ALTAVAN.Basketball/";
        /// <summary>
        /// The update base address comes from the metadata directory, e.g.
        /// "ALTAVAN.Basketball.Electron" gives the runner base plus "ALTAVAN.Basketball.Electron/".
        /// </summary>
        public DefaultEnvironmentConfigurationReader(LiveStatsEnvironment environment)
            : base(environment, League.Altavan, GetAutoUpdaterBaseUri(environment.ApplicationMetadata.AutoUpdateDirectory),
            AutoUpdaterRunnerBaseUri, ApplicationKey, EulaBaseUrl)
        {
            SetDefaults(environment);
        }

        /// <summary>
        /// Lets a derived reader supply its own update address instead of one derived from the
        /// metadata. All other values passed to the base class stay the same.
        /// </summary>
        protected DefaultEnvironmentConfigurationReader(LiveStatsEnvironment environment, string autoUpdaterBaseUri)
            : base(environment, League.Altavan, autoUpdaterBaseUri,
            AutoUpdaterRunnerBaseUri, ApplicationKey, EulaBaseUrl)
        {
            SetDefaults(environment);
        }

        /// <summary>
        /// Keys are EnvironmentConfiguration property names taken with nameof, so renaming one of
        /// those properties also changes the key stored here.
        /// </summary>
        private void SetDefaults(LiveStatsEnvironmentBase environment)
        {
            // Throws NotSupportedException for any environment type other than Production, Uat or
            // Test, so constructing the reader fails there.
            this.DefaultValues.Add(nameof(EnvironmentConfiguration.ReleaseNotesServiceUrl),
                GetReleaseNotesApiUrl(environment.Details.Type));

            // These feature flags are the same for every environment type, unlike the two
            // addresses, which depend on the type.
            DefaultValues.Add(nameof(EnvironmentConfiguration.FeatureConfiguration), new FeatureConfiguration
            {
                AclInVenueFeedEnabled = true,
                AutomaticPortChangeEnabled = true,
                InternalAutoUpdaterUrlEnabled = true,
                UseOrderNumberAsActionNumberForStatsEngine = true,
                UseNewStatsEngineAddresses = false,
                IsEmptyPeriodInsertionEnabled = true,
                HeartbeatEnabled = false,
                ScoreboardInterfaceConfiguration = new ScoreboardInterfaceConfiguration()
                {
                    InterfaceEnabled = true,
                    AutomaticClockEnabled = true,
                    ScoreFeedEnabled = true,
                    ScoreHubDiscoveryEnabled = true,
                    ScoreMismatchNotificationsEnabled = true,
                    TimeToRaiseScoreMismatchSeconds = 2,
                    TimeToRaiseScoreStatusChangeOnMismatchSeconds = 5
                }
            });

            // Uat and Test resolve to the same feature-configuration address.
            DefaultValues.Add(nameof(EnvironmentConfiguration.RemoteFeatureConfigurationUrl),
                GetFeatureConfigurationApiUrl(environment.Details.Type));
        }

        /// <summary>
        /// Maps the environment type to its release-notes API address, with a separate host for
        /// each supported type. Any other value throws NotSupportedException, with the type named
        /// in the message.
        /// </summary>
        private static string GetReleaseNotesApiUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://rns.basketball.example/api/basketball/altavan/release-notes";
                case EnvironmentType.Uat:
                    return "https://rns.uat.basketball.example/api/basketball/altavan/release-notes";
                case EnvironmentType.Test:
                    return "https://rns.ci.basketball.example/api/basketball/altavan/release-notes";
                default:
                    throw new System.NotSupportedException(string.Format("Environment '{0}' is not supported.", (object)envType));
            }
        }

        /// <summary>
        /// Follows the same mapping shape as GetReleaseNotesApiUrl, except that Uat and Test return
        /// the same address.
        /// </summary>
        private static string GetFeatureConfigurationApiUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://features-altavan.basketball.example/livestats/";
                case EnvironmentType.Uat:
                    return "https://features-altavan.ci.basketball.example/livestats/";
                case EnvironmentType.Test:
                    return "https://features-altavan.ci.basketball.example/livestats/";
                default:
                    throw new System.NotSupportedException(string.Format("Environment '{0}' is not supported.", (object)envType));
            }
        }

        /// <summary>
        /// Must be static because it runs among the constructor's base-call arguments, before the
        /// instance exists, so it can only use constants and its parameter.
        /// </summary>
        private static string GetAutoUpdaterBaseUri(string directory)
        {
            return AutoUpdaterRunnerBaseUri + directory + "/";
        }
    }
}
