/*
 * Builds stats-engine and data-warehouse defaults, combining caller flags and the webcast URL with
 * addresses chosen per environment by the private helpers. The data-warehouse REST and live stream
 * helpers insert nothing, .uat or .test into a format string, while the statistician network maps
 * both Uat and Test to .test. An environment outside Production, Uat and Test makes a helper throw
 * NotSupportedException, so Values throws before any dictionary is returned.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class StatsEngineConfigurations
{
    /// <summary>
    /// Entries use the indexer, so a repeated key would silently replace the earlier value instead
    /// of throwing. The live stream uses port 80 with 5522 as backup, and the prematch host and
    /// matches API address are the same in every environment.
    /// </summary>
    public static Dictionary<string, object> Values(
        bool isStatsEnginePublishingEnabled,
        EnvironmentType envType,
        string webcastUrl,
        bool isAutomaticDataWareHousePortChangeEnabled,
        bool isStatisticianNetworkEnabled)
        => new()
        {
            ["IsDataWareHouseLiveStreamEnabled"] = isStatsEnginePublishingEnabled,
            ["DataWareHouseRestServiceHost"] = GetDefaultDwhRestServiceAddress(envType),
            ["DataWareHouseLiveStreamServiceHost"] = GetDefaultDwhLiveStreamHostname(envType),
            ["DataWareHouseLiveStreamPort"] = 80,
            ["DataWareHouseLiveStreamBackupPort"] = 5522,
            ["AutomaticDataWareHousePortChangeEnabled"] = isAutomaticDataWareHousePortChangeEnabled,
            ["DataWareHousePreMatchServiceHost"] = "https://pmcapi.wh.quadetra.com/",
            ["DataWareHouseMatchesApiUrl"] = "https://localhost:5050",
            ["TimeBeforeConnectingToStatsEngine"] = 30.Minutes(),
            ["StatsEngineAuthenticationTimeout"] = 30.Seconds(),
            ["PreMatchTestRunnerTimeout"] = 30.Seconds(),
            ["PreMatchDataClientTimeout"] = 100.Seconds(),
            ["PrematchTestsTimeout"] = 2.Minutes(),
            ["IsStatisticianNetworkEnabled"] = isStatisticianNetworkEnabled,
            ["StatisticianNetworkBaseUrl"] = GetDefaultStatsNetworkServiceAddress(envType),
            ["StatisticianNetworkRegistrationUrl"] = GetStatsNetworkRegistrationAddress(envType),
            ["WebcastUrl"] = webcastUrl,
        };

    /// <summary>
    /// Production's empty infix leaves nothing between api and .wh, Uat gives api.uat.wh and Test
    /// gives api.test.wh, all with the same path.
    /// </summary>
    private static string GetDefaultDwhRestServiceAddress(EnvironmentType envType)
    {
        return envType switch
        {
            EnvironmentType.Production => string.Format("https://api{0}.wh.quadetra.com/v1/basketball/stream/prematch/",
                string.Empty),
            EnvironmentType.Uat => string.Format("https://api{0}.wh.quadetra.com/v1/basketball/stream/prematch/",
                ".uat"),
            EnvironmentType.Test => string.Format("https://api{0}.wh.quadetra.com/v1/basketball/stream/prematch/",
                ".test"),
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
        };
    }

    /// <summary>
    /// Same infix scheme as the REST address, applied to the live host: live, live.uat or live.test
    /// in front of the shared domain.
    /// </summary>
    private static string GetDefaultDwhLiveStreamHostname(EnvironmentType envType)
    {
        return envType switch
        {
            EnvironmentType.Production => string.Format("live{0}.wh.quadetra.com", string.Empty),
            EnvironmentType.Uat => string.Format("live{0}.wh.quadetra.com", ".uat"),
            EnvironmentType.Test => string.Format("live{0}.wh.quadetra.com", ".test"),
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
        };
    }

    /// <summary>
    /// Unlike the data-warehouse helpers, Uat has no host of its own here and shares the .test
    /// address with Test.
    /// </summary>
    private static string GetDefaultStatsNetworkServiceAddress(EnvironmentType envType)
    {
        return envType switch
        {
            EnvironmentType.Production => string.Format("https://statisticians{0}.scorers-network.example/", string.Empty),
            EnvironmentType.Uat or EnvironmentType.Test => string.Format("https://statisticians{0}.scorers-network.example/", ".test"),
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported."),
        };
    }

    private static string GetStatsNetworkRegistrationAddress(EnvironmentType envType)
    {
        // The base address already ends with a slash, so the registration path is appended
        // directly; unsupported environments throw through that helper.
        return $"{GetDefaultStatsNetworkServiceAddress(envType)}index.php/register/";
    }
}
