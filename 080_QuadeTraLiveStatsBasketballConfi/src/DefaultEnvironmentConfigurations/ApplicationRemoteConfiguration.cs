/*
 * Supplies the default remote-configuration entries in a new dictionary per call: expiry is not
 * forced and the expiration period is thirty days.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class ApplicationRemoteConfiguration
{
    public static Dictionary<string, object> Values()
        => new()
        {
            { "ForceRemoteConfigurationExpire", false },
            { "RemoteConfigurationExpirationPeriod", TimeSpan.FromDays(30) },
        };
}
