/*
 * Decides whether a game version string reaches the environment's last supported version. A null
 * or empty string counts as unsupported, and anything else is parsed and compared against the
 * configured minimum.
 */
#nullable enable

using System;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Configuration.Extensions;

public static class ConfigurationExtensions
{
    public static bool IsGameVersionSupported(this EnvironmentConfiguration configuration, string? gameVersionString)
    {
        if (string.IsNullOrEmpty(gameVersionString))
        {
            return false;
        }

        Version lastSupportedGameVersion = configuration.LastSupportedGameVersion;

        // Only the part before the first '-' is parsed, so "2.3.1-beta" is compared as 2.3.1. A
        // prefix that is not a valid version makes Version.Parse throw rather than return false.
        var gameVersionNumber = gameVersionString!.Split('-');
        Version gameVersion = Version.Parse(gameVersionNumber[0]);

        return gameVersion >= lastSupportedGameVersion;
    }
}
