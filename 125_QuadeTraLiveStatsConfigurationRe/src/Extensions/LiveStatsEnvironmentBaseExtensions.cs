/*
 * Derives the remote configuration file's location: a file named remoteConfig, with no extension,
 * inside the environment's ConfigDirectoryPath. For example, "/cfg" becomes "/cfg/remoteConfig" on
 * Unix-style paths.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Configuration.Remote.Extensions;

public static class LiveStatsEnvironmentBaseExtensions
{
    private const string RemoteConfigFileName = "remoteConfig";

    [SuppressMessage("Design", "CA1062: Validate arguments of public methods")]
    public static string GetRemoteConfigFilePath(this LiveStatsEnvironmentBase environment)
    {
        return Path.Combine(environment.ConfigDirectoryPath, RemoteConfigFileName);
    }
}
