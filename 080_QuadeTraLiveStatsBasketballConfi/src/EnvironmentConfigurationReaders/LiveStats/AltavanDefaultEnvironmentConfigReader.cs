/*
 * Supplies the Altavan league's answers to the overridable hooks of
 * DefaultEnvironmentConfigurationReaderBase, which receives League.Altavan through the
 * constructor. Most hooks return fixed flags or strings; only the EULA base address and the
 * training-game flag depend on the environment, and both throw NotSupportedException outside
 * Production, Uat and Test. A static method separately builds the league's feature configuration,
 * with the in-venue feed, internal auto-updater address and every scoreboard feature switched on.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.LiveStats;

[ExcludeFromCodeCoverage]
public class AltavanDefaultEnvironmentConfigReader : DefaultEnvironmentConfigurationReaderBase
{
    /// <summary>
    /// Forwards its arguments to the base constructor together with League.Altavan and keeps no
    /// state of its own.
    /// </summary>
    public AltavanDefaultEnvironmentConfigReader(
        LiveStatsEnvironmentBase environment,
        IApplicationMetadata applicationMetadata)
        : base(environment, League.Altavan, applicationMetadata)
    {
    }

    /// <summary>
    /// Static and independent of any instance; each call returns a new configuration, with score
    /// mismatches raised after 2 seconds and status changes on mismatch after 5.
    /// </summary>
    internal static FeatureConfiguration GetFeatureConfiguration()
    {
        return new FeatureConfiguration
        {
            AclInVenueFeedEnabled = true,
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
    }

    /// <summary>
    /// Returns one fixed installer base address ending in a slash, whatever the application
    /// metadata holds.
    /// </summary>
    protected override string GetAutoUpdaterBaseUri(IApplicationMetadata applicationMetadata)
    {
        return "https://installers.example/basketball/altavan/livestats/";
    }

    protected override string GetRemoteDataStoreApplicationKey()
    {
        return "<remote-data-store-application-key>";
    }

    /// <summary>
    /// Production, Uat and Test differ only in the host prefix (none, uat. and ci.); each address
    /// ends with a slash, as EulaConfigurations requires of a prefix it appends eula to.
    /// </summary>
    protected override string GetEulaBaseUrl(EnvironmentType envType)
    {
        return envType switch
        {
            EnvironmentType.Production =>
                "https://collection.playbyplay.api.quadetra.com/api/v1/applications/livestats/sports/basketball/leagues/altavan/",
            EnvironmentType.Uat =>
                "https://uat.collection.playbyplay.api.quadetra.com/api/v1/applications/livestats/sports/basketball/leagues/altavan/",
            EnvironmentType.Test =>
                "https://ci.collection.playbyplay.api.quadetra.com/api/v1/applications/livestats/sports/basketball/leagues/altavan/",
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
        };
    }

    protected override string GetApplicationSource()
    {
        return "GeniusLiveStats";
    }

    protected override bool IsEulaSigningEnabled()
    {
        return false;
    }

    /// <summary>
    /// Stream key authentication is on, while user authentication and granted fixture listing are
    /// off.
    /// </summary>
    protected override bool IsStreamKeyAuthenticationEnabled()
    {
        return true;
    }

    protected override bool IsUserAuthenticationEnabled()
    {
        return false;
    }

    protected override bool IsGrantedFixturesListingEnabled()
    {
        return false;
    }

    /// <summary>
    /// All seven user-authentication hooks from here on return an empty string for every
    /// environment.
    /// </summary>
    protected override string UserAuthenticationAudience(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationClientId(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationDomain(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationTokenExchangeDomain(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationLoginOutcomeUrl(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationOrganization(EnvironmentType environment)
    {
        return string.Empty;
    }

    protected override string UserAuthenticationScope(EnvironmentType environment)
    {
        return string.Empty;
    }

    /// <summary>
    /// Post-game edits are allowed without a license.
    /// </summary>
    protected override bool IsPostGameEditsEnabled()
    {
        return true;
    }

    protected override bool IsPostGameEditsAllowedOnlyWithLicense()
    {
        return false;
    }

    /// <summary>
    /// No default webcast address is given in any environment.
    /// </summary>
    protected override string GetDefaultWebcastUrl(EnvironmentType envType)
    {
        return string.Empty;
    }

    protected override bool IsStatisticianNetworkEnabled()
    {
        return false;
    }

    /// <summary>
    /// In-venue feed and automatic data-warehouse port change are both on.
    /// </summary>
    protected override bool IsInVenueFeedEnabled()
    {
        return true;
    }

    protected override bool IsAutomaticDataWareHousePortChangeEnabled()
    {
        return true;
    }

    /// <summary>
    /// Support links are off, though the support and user manual hooks both return the same FAQ
    /// address.
    /// </summary>
    protected override bool AreSupportLinksEnabled()
    {
        return false;
    }

    protected override string SupportUrl()
    {
        return "https://stats-portal.example/faq";
    }

    protected override string UserManualUrl()
    {
        return "https://stats-portal.example/faq";
    }

    protected override bool IsLanguageSelectorEnabled()
    {
        return false;
    }

    /// <summary>
    /// Training games are off in Production and on in Uat and Test; any other environment throws
    /// NotSupportedException.
    /// </summary>
    protected override bool IsTrainingGameEnabled(EnvironmentType envType)
    {
        return envType switch
        {
            EnvironmentType.Production => false,
            EnvironmentType.Uat or EnvironmentType.Test => true,
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
        };
    }

    /// <summary>
    /// Of the remaining hooks, the stats-engine, platform, scoreboard, prematch and remote data
    /// store ones return true; reports storage and statistician identity persistence return false.
    /// </summary>
    protected override bool IsStatsEnginePublishingEnabled()
    {
        return true;
    }

    protected override bool IsPlatformPublishingEnabled()
    {
        return true;
    }

    protected override bool IsScoreboardInterfaceEnabled()
    {
        return true;
    }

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

    protected override bool IsStatisticianIdentityPersisted()
    {
        return false;
    }
}
