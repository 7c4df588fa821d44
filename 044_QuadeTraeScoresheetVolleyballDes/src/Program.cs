/*
 * Entry point. It parses the command line and loads the league and application configuration into
 * Config<League>, using the league or application type from the options when one is given and the
 * parameterless loaders otherwise. It then runs App and returns its exit code as an int.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.DesktopBase.Exceptions;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp;

public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        try
        {
            var commandLineOptions = CommandLineOptions.Parse(args);

            var league = commandLineOptions.GetLeague();
            // With no league on the command line, the parameterless loader picks the league.
            if (!league.HasValue)
            {
                Config<League>.LoadLeagueConfig();
            }
            else
            {
                Config<League>.LoadLeagueConfig(league.Value);
            }

            var applicationType = commandLineOptions.GetApplicationType();
            if (!applicationType.HasValue)
            {
                Config<League>.LoadAppConfig();
            }
            else
            {
                Config<League>.LoadAppConfig(applicationType.Value);
            }


            // App is created only after both configurations are loaded, because its overrides read
            // Config<League>.LeagueConfig.
            var application = new App(commandLineOptions);
            var exitCode = await application.Run();
            application.Dispose();

            return (int)exitCode;
        }
        catch (ApplicationRunningException)
        {
            // Only ApplicationRunningException maps to exit code 1; any other exception propagates
            // out of Main.
            return 1;
        }
    }
}
