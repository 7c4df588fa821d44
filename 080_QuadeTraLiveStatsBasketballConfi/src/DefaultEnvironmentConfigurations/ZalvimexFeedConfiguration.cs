/*
 * Builds scoreboard-interface defaults where only the enabled flag comes from the caller; the rest
 * fix the cloud and local hosts, port 1402, channel and delay zero, the score connect service and
 * installer addresses, and a clock jump threshold from 120 with Seconds.
 */
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class ZalvimexFeedConfiguration
{
    /// <summary>
    /// The start-service retry count of 5 and wait time of 1000 are plain ints, so their units rest
    /// with whatever reads these keys.
    /// </summary>
    public static Dictionary<string, object> Values(bool isScoreboardInterfaceEnabled)
        => new()
        {
            { "IsScoreboardInterfaceEnabled", isScoreboardInterfaceEnabled },
            { "ZalvimexCloudUrl", "scorebot.zalvimex.net" },
            { "ZalvimexPortNumber", 1402 },
            { "ZalvimexLocalUrl", "127.0.0.1" },
            { "ZalvimexChannel", 0 },
            { "ZalvimexDelay", 0 },
            { "ScoreConnectUrl", "http://localhost:5000" },
            { "ScoreConnectRetryStartServiceTimes", 5 },
            { "ScoreConnectRetryStartServiceWaitTime", 1000 },
            { "ScoreConnectInstallerUrl", "https://download.zalvimex.net/products/ScoreConnectIII.latest.exe" },
            { "ZalvimexClockJumpThreshold", 120.Seconds() }
        };
}
