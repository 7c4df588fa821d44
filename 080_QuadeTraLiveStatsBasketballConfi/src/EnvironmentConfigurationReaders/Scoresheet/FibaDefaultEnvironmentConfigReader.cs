/*
 * Supplies the built-in defaults for the FIBA Scoresheet application, the only league the factory
 * accepts for Scoresheet. Unlike the LiveStats FIBA reader, it turns user authentication on and
 * stream key authentication off, so its authentication hooks return per-environment values. It
 * also turns off stats engine publishing, the scoreboard interface, the in-venue feed and
 * post-game edits. These overrides run inside the base constructor, and the hooks that switch on
 * the environment type throw NotSupportedException for anything other than Production, Uat and
 * Test, which aborts construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.Scoresheet
{
    [ExcludeFromCodeCoverage]
    public sealed class FibaDefaultEnvironmentConfigReader : DefaultEnvironmentConfigurationReaderBase
    {
        /// <summary>
        /// Fixes the league to FIBA; the base constructor assembles all values before this empty
        /// body runs.
        /// </summary>
        public FibaDefaultEnvironmentConfigReader(LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) 
            : base(environment, League.Fiba, applicationMetadata)
        {
           
        }

        /// <summary>
        /// Returns a new instance per call, with the same values as the LiveStats FIBA reader's
        /// feature defaults. Unset properties stay false, and the two nullable flags stay null.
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

        /// <summary>
        /// The application metadata is ignored, so every Scoresheet build gets the same installer
        /// base path.
        /// </summary>
        protected override string GetAutoUpdaterBaseUri(IApplicationMetadata applicationMetadata)
        {
            return "https://installers.example/basketball/fiba/scoresheet/";
        }

        protected override string GetRemoteDataStoreApplicationKey()
        {
            return "<scoresheet-remote-data-store-application-key>"; // Fiba Scoresheet
        }

        /// <summary>
        /// Same host pattern as the LiveStats FIBA reader but with the scoresheet application
        /// segment; unknown environment types throw.
        /// </summary>
        protected override string GetEulaBaseUrl(EnvironmentType envType)
        {
            switch (envType)
            {
                case EnvironmentType.Production:
                    return "https://collection.api.example/api/v1/applications/scoresheet/sports/basketball/leagues/fiba/";
                case EnvironmentType.Uat:
                    return "https://uat.collection.api.example/api/v1/applications/scoresheet/sports/basketball/leagues/fiba/";
                case EnvironmentType.Test:
                    return "https://ci.collection.api.example/api/v1/applications/scoresheet/sports/basketball/leagues/fiba/";
                default:
                    throw new NotSupportedException($"Environment '{envType}' is not supported.");
            }
        }

        protected override string GetApplicationSource()
        {
            return "GeniusScoresheet";
        }

        protected override bool IsEulaSigningEnabled()
        {
            return true;
        }

        /// <summary>
        /// Stream key authentication is off and user authentication is on; both go to the
        /// authentication group with the granted fixtures listing flag.
        /// </summary>
        protected override bool IsStreamKeyAuthenticationEnabled()
        {
            return false;
        }

        protected override bool IsUserAuthenticationEnabled()
        {
            return true;
        }

        protected override bool IsGrantedFixturesListingEnabled()
        {
            return true;
        }

        /// <summary>
        /// One audience for every environment, so this hook never throws, unlike the client id,
        /// domain, token exchange and login outcome hooks below.
        /// </summary>
        protected override string UserAuthenticationAudience(EnvironmentType environment)
        {
            return "https://api.example";
        }

        /// <summary>
        /// Production, Uat and Test each get their own client id. The domain, token exchange and
        /// login outcome hooks follow the same three-way split, and the base constructor gives all
        /// of them the same environment type.
        /// </summary>
        protected override string UserAuthenticationClientId(EnvironmentType environment)
        {
            switch (environment)
            {
                case EnvironmentType.Production:
                    return "<auth-client-id-production>";
                case EnvironmentType.Uat:
                    return "<auth-client-id-uat>";
                case EnvironmentType.Test:
                    return "<auth-client-id-ci>";
                default:
                    throw new NotSupportedException($"Environment '{environment}' is not supported.");
            }
        }

        /// <summary>
        /// Returns a bare host name with no scheme, while the token exchange and login outcome
        /// hooks return full https URLs.
        /// </summary>
        protected override string UserAuthenticationDomain(EnvironmentType environment)
        {
            switch (environment)
            {
                case EnvironmentType.Production:
                    return "tenant.login.example";
                case EnvironmentType.Uat:
                    return "tenant-uat.login.example";
                case EnvironmentType.Test:
                    return "tenant-ci.login.example";
                default:
                    throw new NotSupportedException($"Environment '{environment}' is not supported.");
            }
        }

        protected override string UserAuthenticationTokenExchangeDomain(EnvironmentType environment)
        {
            switch (environment)
            {
                case EnvironmentType.Production:
                    return "https://token-exchange.example";
                case EnvironmentType.Uat:
                    return "https://token-exchange.uat.example";
                case EnvironmentType.Test:
                    return "https://token-exchange.ci.example";
                default:
                    throw new NotSupportedException($"Environment '{environment}' is not supported.");
            }
        }

        protected override string UserAuthenticationLoginOutcomeUrl(EnvironmentType environment)
        {
            switch (environment)
            {
                case EnvironmentType.Production:
                    return "https://collection.app.example/login/outcome";
                case EnvironmentType.Uat:
                    return "https://uat.collection.app.example/login/outcome";
                case EnvironmentType.Test:
                    return "https://ci.collection.app.example/login/outcome";
                default:
                    throw new NotSupportedException($"Environment '{environment}' is not supported.");
            }
        }

        protected override string UserAuthenticationOrganization(EnvironmentType environment)
        {
            // When the organization parameter is included in the authorization request, we get an error during login.
            // Therefore we simply do not include it.
            return "";
        }

        /// <summary>
        /// The same scope for every environment, so this hook never throws.
        /// </summary>
        protected override string UserAuthenticationScope(EnvironmentType environment)
        {
            return "profile";
        }

        /// <summary>
        /// Post-game edits are off, and so is the licence restriction; both go to the data store
        /// group.
        /// </summary>
        protected override bool IsPostGameEditsEnabled()
        {
            return false;
        }

        protected override bool IsPostGameEditsAllowedOnlyWithLicense()
        {
            return false;
        }

        /// <summary>
        /// Empty for every environment, matching stats engine publishing being off for this reader;
        /// this hook never throws.
        /// </summary>
        protected override string GetDefaultWebcastUrl(EnvironmentType envType)
        {
            return string.Empty;
        }

        protected override bool IsStatisticianNetworkEnabled()
        {
            return false;
        }


        protected override bool IsInVenueFeedEnabled()
        {
            return false;
        }

        protected override bool IsAutomaticDataWareHousePortChangeEnabled()
        {
            return false;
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
            return @"https://helpdesk.example/hc/en-gb/sections/scoresheet";
        }

        /// <summary>
        /// The language selector is off while support links stay on.
        /// </summary>
        protected override bool IsLanguageSelectorEnabled()
        {
            return false;
        }

        /// <summary>
        /// Same rule as the LiveStats reader: training games only in Uat and Test, and other types
        /// throw.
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
            return false;
        }

        protected override bool IsPlatformPublishingEnabled()
        {
            return true;
        }

        /// <summary>
        /// The scoreboard interface is off, though GetFeatureConfiguration still sets the
        /// scoreboard sub-options. This flag goes to ZalvimexFeedConfiguration, while the feature
        /// values go through GetDefaultFeatureConfiguration.
        /// </summary>
        protected override bool IsScoreboardInterfaceEnabled()
        {
            return false;
        }

        protected override bool IsReportsStoreEnabled()
        {
            return true;
        }

        protected override bool IsPrematchRefreshEnabled()
        {
            return true;
        }

        /// <summary>
        /// Prematch refresh is on, but the automatic mismatch check is off.
        /// </summary>
        protected override bool IsAutomaticPrematchMismatchCheckEnabled()
        {
            return false;
        }

        protected override bool IsRemoteDataStoreEnabled()
        {
            return true;
        }

        /// <summary>
        /// Statistician identity is persisted, the opposite of the LiveStats FIBA reader.
        /// </summary>
        protected override bool IsStatisticianIdentityPersisted()
        {
            return true;
        }
    }
}
