/*
 * Parses the command line, loads the league config and then the app config, and runs App,
 * returning its exit code as an int. Both configs are loaded before App is constructed because
 * App's language methods and CreateBootstrapper read Config<League>.LeagueConfig.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DesktopApp.Extensions;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.DesktopBase.Exceptions;

namespace QuadeTra.LiveStats.Basketball.DesktopApp
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            try
            {
                var commandLineOptions = CommandLineOptions.Parse(args);
                var leagueType = commandLineOptions.GetLeague();
                // With no league on the command line, the parameterless overload picks the league.
                // Otherwise the parsed value is passed in.
                if (leagueType == null)
                {
                    Config<League>.LoadLeagueConfig();
                }
                else
                {
                    Config<League>.LoadLeagueConfig(leagueType.Value);
                }

                var applicationType = commandLineOptions.GetApplicationType();
                if (applicationType == null)
                {
                    Config<League>.LoadAppConfig();
                }
                else
                {
                    Config<League>.LoadAppConfig(applicationType.Value);
                }

                var application = new App(commandLineOptions);
                var exitCode = await application.Run();
                // Dispose runs only after Run has completed without throwing.
                application.Dispose();

                return (int)exitCode;
            }
            catch (ApplicationRunningException)
            {
                // Only ApplicationRunningException is turned into exit code 1. Any other exception
                // propagates out of Main.
                return 1;
            }
        }
    }
}
