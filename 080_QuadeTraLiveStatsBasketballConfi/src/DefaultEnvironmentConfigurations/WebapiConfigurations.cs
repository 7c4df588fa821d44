/*
 * Supplies default Web API settings keyed by name: the collection URL for the environment, plus a
 * retry count and a retry delay that are the same in every environment.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

using QuadeTra.LiveStats.Configuration.Environments;
using System;

internal static class WebapiConfigurations
{
    /// <summary>
    /// A new dictionary is built on each call, so a change made by one caller does not reach
    /// another. An unsupported environment throws NotSupportedException while the dictionary is
    /// being built.
    /// </summary>
    public static Dictionary<string, object?> Values(EnvironmentType envType) =>
        new Dictionary<string, object?>
        {
            { "WebapiUrl", GetDefaultWebApiUrl(envType) },
            { "WebapiMaxRetries", 2},
            { "WebapiRetryInterval", TimeSpan.FromMilliseconds(500) }
        };

    private static string GetDefaultWebApiUrl(EnvironmentType envType) =>
        envType switch
        {
            EnvironmentType.Production => "https://collection.playbyplay.api.statsfeed.example/",
            EnvironmentType.Uat => "https://uat.collection.playbyplay.api.statsfeed.example/",
            EnvironmentType.Test => "https://ci.collection.playbyplay.api.statsfeed.example/",
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
        };
}
