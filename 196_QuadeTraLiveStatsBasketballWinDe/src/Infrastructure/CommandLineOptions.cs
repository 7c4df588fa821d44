/*
 * Parses command-line arguments into an options object and turns them into a Startup, adding the
 * MeltaniaRules switch to what the base class provides.
 */
using QuadeTra.LiveStats.DesktopBase.AspNet;
using CommandLine;
using QuadeTra.LiveStats.Configuration;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class CommandLineOptions : CommandLineOptionsBase<Startup>
    {
        [Option('n', "nbarules")]
        public bool MeltaniaRules { get; set; }

        public override Startup GetStartup()
        {
            var environmentType = GetEnvironmentType();
            return new Startup(environmentType, SupportMode, MeltaniaRules);
        }

        public override Startup GetStartup(int webHostPort)
        {
            return new Startup(GetEnvironmentType(), SupportMode, MeltaniaRules, webHostPort);
        }

        public static CommandLineOptions FromCommandLineArguments(string[] args)
        {
            var options = new CommandLineOptions();

            // With null or empty arguments, parsing is skipped and every option keeps its default.
            if (args != null && args.Length > 0)
            {
                // The factory hands back the existing instance, so the parser fills in options
                // itself; the parse result is not inspected.
                Parser.Default.ParseArguments(() => options, args);
            }

            return options;
        }
    }
}
