/*
 * Supplies time-synchronization defaults: remote sync and offset caching on, a five-minute sync
 * interval, a forty-second maximum retry time and a two-second threshold.
 */
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class SynchronizationConfiguration
{
    public static Dictionary<string, object> Values()
        => new()
        {
            { "IsRemoteTimeSyncEnabled", true},
            { "IsTimeOffsetCacheEnabled", true },
            { "MaxTimeSyncRetryTime", 40.Seconds() },
            { "TimeSyncInterval", 5.Minutes() },
            { "TimeSyncThreshold", 2.Seconds() },
        };
}
