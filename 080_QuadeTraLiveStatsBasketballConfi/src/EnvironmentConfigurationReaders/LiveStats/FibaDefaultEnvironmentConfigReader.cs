/*
 * Supplies the built-in defaults for the FIBA LiveStats application as fixed answers to every hook
 * of DefaultEnvironmentConfigurationReaderBase, a few of them switched on the environment type.
 * The base constructor calls these overrides while building its value map. GetEulaBaseUrl,
 * GetDefaultWebcastUrl and IsTrainingGameEnabled switch on Production, Uat and Test, so
 * construction fails with NotSupportedException for any other environment type.
 * GetFeatureConfiguration is a separate static path used by the base class's
 * GetDefaultFeatureConfiguration.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.LiveStats
{
    [ExcludeFromCodeCoverage]
    public sealed class FibaDefaultEnvironmentConfigReader : DefaultEnvironmentConfigurationReaderBase
    {
        /// <summary>
        /// Passes League.Fiba to the base; the base constructor builds all values before this empty
        /// body runs.
        /// </summary>
        public FibaDefaultEnvironmentConfigReader(LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) 
            : base(environment, League.Fiba, applicationMetadata)
        {
           
        }

        /// <summary>
        /// Builds a new instance per call. Properties not set here keep their defaults, so
        /// AutomaticPortChangeEnabled, UseNewStatsEngineAddresses, HeartbeatEnabled and the
        /// scoreboard InterfaceEnabled are false, and both nullable flags are null.
        /// </summary>
        internal static FeatureConfiguration GetFeatureConfiguration() =>
            new FeatureConfiguration
            {
                AclInVenueFeedEnabled = false,
                InternalAutoUpdaterUrlEnabled = true,
                UseOrderNumberAsActionNumberForStatsEngine = false,
                ScoreboardInterfaceConfiguration = new ScoreboardInterfaceConfiguration
                {
                    AutomaticClockEnabled = true,
                    ScoreFeedEnabled = true,
                    ScoreHubDiscoveryEnabled = true,
                    ScoreMismatchNotificationsEnabled = true,
                    TimeToRaiseScoreMismatchSeconds = 2,
                    TimeToRaiseScoreStatusChangeOnMismatchSeconds = 5
                }
            };

        protected override string GetAutoUpdaterBaseUri(IApplicationMetadata applicationMetadata)
        {
            // Exact, case-sensitive match on the application id. Only LiveStats.FIBA.Beta gets the
            // beta installer path; any other id, null included, falls to the standard one.
            switch (applicationMetadata.ApplicationId)
            {
                case "LiveStats.FIBA.Beta":
                    return "https://installers.example/basketball/fiba-beta/livestats/";
                default:
                    return "https://installers.example/basketball/fiba/livestats/";
            }
        }

        protected override string GetRemoteDataStoreApplicationKey()
        {
            // The base constructor passes this into the data store group together with
            // IsRemoteDataStoreEnabled.
            return "<livestats-remote-data-store-application-key>"; // Fiba LiveStats
        }

        protected override string GetEulaBaseUrl(EnvironmentType envType)
        {
            // Production, Uat and Test each map to their own collection host; any other
            // environment type throws and stops the reader from being built.
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://collection.api.example/api/v1/applications/livestats/sports/basketball/leagues/fiba/";
                case EnvironmentType.Uat:
                    return "https://uat.collection.api.example/api/v1/applications/livestats/sports/basketball/leagues/fiba/";
                case EnvironmentType.Test:
                    return "https://ci.collection.api.example/api/v1/applications/livestats/sports/basketball/leagues/fiba/";
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        protected override string GetApplicationSource()
        {
            return "GeniusLiveStats";
        }

        protected override bool IsEulaSigningEnabled()
        {
            return true;
        }

        protected override bool IsStreamKeyAuthenticationEnabled()
        {
            return true;
        }

        /// <summary>
        /// User authentication is off and stream key authentication is on, so the user
        /// authentication hooks below return empty strings for every environment and never throw.
        /// </summary>
        protected override bool IsUserAuthenticationEnabled()
        {
            return false;
        }

        protected override bool IsGrantedFixturesListingEnabled()
        {
            return false;
        }

        protected override string UserAuthenticationAudience(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationClientId(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationDomain(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationTokenExchangeDomain(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationLoginOutcomeUrl(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationOrganization(EnvironmentType environment)
        {
            return "";
        }

        protected override string UserAuthenticationScope(EnvironmentType environment)
        {
            return "";
        }

        /// <summary>
        /// Post-game edits are enabled, but the next hook restricts them to licensed use; both
        /// flags go to the data store group.
        /// </summary>
        protected override bool IsPostGameEditsEnabled()
        {
            return true;
        }

        protected override bool IsPostGameEditsAllowedOnlyWithLicense()
        {
            return true;
        }

        /// <summary>
        /// One webcast address per environment, passed to the stats engine group, which this reader
        /// enables.
        /// </summary>
        protected override string GetDefaultWebcastUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://www.livestats-webcast.example";
                case EnvironmentType.Uat:
                    return "http://uat.livestats-webcast.example";
                case EnvironmentType.Test:
                    return "http://test.livestats-webcast.example";
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        protected override bool IsStatisticianNetworkEnabled()
        {
            return true;
        }


        /// <summary>
        /// The in-venue feed is on here, while GetFeatureConfiguration sets AclInVenueFeedEnabled
        /// to false; the two reach callers through different paths.
        /// </summary>
        protected override bool IsInVenueFeedEnabled()
        {
            return true;
        }

        protected override bool IsAutomaticDataWareHousePortChangeEnabled()
        {
            return true;
        }

        protected override bool AreSupportLinksEnabled()
        {
            return true;
        }

        protected override string SupportUrl()
        {
            return @"https://helpdesk.example/hc/en-gb/requests/new";
        }

        protected override string UserManualUrl()
        {
            return @"https://helpdesk.example/hc/en-gb/sections/livestats";
        }

        protected override bool IsLanguageSelectorEnabled()
        {
            return true;
        }

        /// <summary>
        /// Training games are allowed only outside Production: Uat and Test return true, Production
        /// returns false, and anything else throws.
        /// </summary>
        protected override bool IsTrainingGameEnabled(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return false;
                case EnvironmentType.Uat:
                    return true;
                case EnvironmentType.Test:
                    return true;
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        protected override bool IsStatsEnginePublishingEnabled()
        {
            return true;
        }

        /// <summary>
        /// This one flag feeds both the heartbeat and publisher groups in the base constructor.
        /// </summary>
        protected override bool IsPlatformPublishingEnabled()
        {
            return true;
        }

        protected override bool IsScoreboardInterfaceEnabled()
        {
            return true;
        }

        /// <summary>
        /// The reports store is off here, while the Scoresheet FIBA reader turns it on.
        /// </summary>
        protected override bool IsReportsStoreEnabled()
        {
            return false;
        }

        protected override bool IsPrematchRefreshEnabled()
        {
            return true;
        }

        protected override bool IsAutomaticPrematchMismatchCheckEnabled()
        {
            return true;
        }

        protected override bool IsRemoteDataStoreEnabled()
        {
            return true;
        }

        /// <summary>
        /// Statistician identity is not persisted; the value goes into the sensitive data group.
        /// </summary>
        protected override bool IsStatisticianIdentityPersisted()
        {
            return false;
        }
    }
}
