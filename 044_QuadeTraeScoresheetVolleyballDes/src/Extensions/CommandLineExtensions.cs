/*
 * Maps the free-text league and application-type command-line values to enums, ignoring case. A
 * missing or unrecognized value yields null rather than throwing, so callers must handle null.
 */
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DesktopBase;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Extensions;

internal static class CommandLineExtensions
{
    /// <summary>
    /// For example, "ALTAVAN" lowercases to "altavan" and maps to League.Altavan.
    /// </summary>
    internal static League? GetLeague(this CommandLineOptions commandLineOptions) => commandLineOptions.League?.ToLowerInvariant() switch
    {
        "international" => League.International,
        "altavan" => League.Altavan,
        _ => null
    };

    internal static ApplicationType? GetApplicationType(this CommandLineOptions commandLineOptions) => commandLineOptions.ApplicationType?.ToLowerInvariant() switch
    {
        "scoresheet" => ApplicationType.Scoresheet,
        _ => null
    };
}
