/*
 * Projects environment configuration into two hub models: a set of feature flags and the user
 * authentication settings. Most values are copied directly. A few come from differently named
 * settings, one is converted to milliseconds, and one is inverted.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;

namespace QuadeTra.LiveStats.Hubs.Extensions;

public static class EnvironmentConfigurationExtensions
{
    public static ApplicationConfiguration ToApplicationConfigurationHubModel(
        this EnvironmentConfiguration configuration)
    {
        return new ApplicationConfiguration
        {
            IsGameTakeoverEnabled = configuration.IsGameTakeoverEnabled,
            IsHeartbeatEnabled = configuration.IsHeartbeatEnabled,
            IsInVenueFeedEnabled = configuration.IsInVenueFeedEnabled,
            IsPrematchRefreshEnabled = configuration.IsPrematchRefreshEnabled,
            IsPublisherEnabled = configuration.IsPublisherEnabled,
            IsReportsStoreEnabled = configuration.IsReportsStorageEnabled,
            IsStatisticianNetworkEnabled = configuration.IsStatisticianNetworkEnabled,
            IsStatsEngineEnabled = configuration.IsDataWareHouseLiveStreamEnabled,
            IsRemoteDataStoreEnabled = configuration.IsRemoteDataStoreEnabled,
            IsScoreboardInterfaceEnabled = configuration.IsScoreboardInterfaceEnabled,
            PublishTimeBeforeGameStartInMilliseconds = (int)configuration.PublishTimeBeforeGameStart.TotalMilliseconds,
            IsPostGameEditsEnabled = configuration.IsPostGameEditsEnabled,
            IsPostGameEditsEnabledByDefault = !configuration.IsPostGameEditsAllowedOnlyWithLicense,
            IsUserAuthenticationEnabled = configuration.IsUserAuthenticationEnabled,
            IsDataPlatformSubscriberEnabled = configuration.IsDataPlatformSubscriberEnabled,
            IsDataPlatformPublisherEnabled = configuration.IsDataPlatformPublisherEnabled,
            IsDataPlatformHeartbeatEnabled = configuration.IsDataPlatformHeartbeatEnabled,
            IsTrainingGameEnabled = configuration.IsTrainingGameEnabled,
            IsTrainingGameFromPrematchEnabled = configuration.IsTrainingGameFromPrematchEnabled,
            IsStartupTipMessageEnabled = configuration.IsStartupTipMessageEnabled,
            IsGrantedFixturesListingEnabled = configuration.IsGrantedFixturesListingEnabled
        };
    }

    public static UserAuthenticationConfiguration ToAuthenticationConfigurationHubModel(
        this EnvironmentConfiguration configuration)
    {
        // Each UserAuthentication-prefixed setting is copied into the field with the same name
        // minus the prefix.
        return new UserAuthenticationConfiguration()
        {
            Audience = configuration.UserAuthenticationAudience,
            Scope= configuration.UserAuthenticationScope,
            Organization= configuration.UserAuthenticationOrganization,
            ClientId = configuration.UserAuthenticationClientId,
            Domain = configuration.UserAuthenticationDomain,
            TokenExchangeDomain = configuration.UserAuthenticationTokenExchangeDomain,
            LoginOutcomeUrl = configuration.UserAuthenticationLoginOutcomeUrl
        };
    }
}
