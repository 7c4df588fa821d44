/*
 * Builds heartbeat defaults in which only the enabled flag comes from the caller: a two-second
 * period, a five-second expiration and stop timeout, and the heartbeat feed type.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class HeartbeatConfigurations
{
    public static Dictionary<string, object> Values(bool publishingEnabled)
        => new()
        {
            { "IsHeartbeatEnabled", publishingEnabled },
            { "HeartbeatExpiration", TimeSpan.FromSeconds(5) },
            { "HeartbeatPeriod", TimeSpan.FromSeconds(2) },
            { "HeartbeatStopTimeout", TimeSpan.FromSeconds(5) },
            { "HeartbeatFeedType", "heartbeat" },
        };
}
