using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Football.Configuration;

namespace QuadeTra.LiveStats.Football.DesktopApp.Extensions
{
    internal static class CommandLineExtensions
    {
        /// <summary>
        /// The league given with --league, case-insensitive; null when none is given or the value
        /// names no league the app starts for, so the stored league config is used instead.
        /// </summary>
        internal static League? GetLeague(this CommandLineOptions commandLineOptions)
        {
            switch (commandLineOptions.League?.ToLowerInvariant())
            {
                case "intl":
                    return League.Intl;
                case "altavan":
                    return League.Altavan;
                default:
                    return null;
            }
        }
    }
}
