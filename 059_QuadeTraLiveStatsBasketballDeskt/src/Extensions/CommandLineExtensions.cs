/*
 * Turns the free-text league and application-type command-line options into their enums, matching
 * case-insensitively, and returns null when nothing matches.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Extensions
{
    internal static class CommandLineExtensions
    {
        internal static League? GetLeague(this CommandLineOptions commandLineOptions)
        {
            // A missing option skips ToLowerInvariant through ?. and, like any unrecognised text,
            // falls to default and returns null. For example, "FIBA" lowercases to "fiba" and
            // gives League.Fiba.
            switch (commandLineOptions.League?.ToLowerInvariant())
            {
                case "altavan":
                    return League.Altavan;
                case "fiba":
                    return League.Fiba;
                default:
                    return null;
            }
        }

        internal static ApplicationType? GetApplicationType(this CommandLineOptions commandLineOptions)
        {
            // Same rule as the league: "LiveStats" matches "livestats", and anything else or null
            // gives null.
            switch (commandLineOptions.ApplicationType?.ToLowerInvariant())
            {
                case "scoresheet":
                    return ApplicationType.Scoresheet;
                case "livestats":
                    return ApplicationType.LiveStats;
                default:
                    return null;
            }
        }
    }
}
