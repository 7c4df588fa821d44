/*
 * Parses command-line arguments into the base options plus a -n switch, and turns them into a
 * Startup carrying the environment type, the support mode and the switch value.
 */
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class CommandLineOptions : CommandLineOptionsBase<Startup>
    {
        public CommandLineOptions(string[] args)
        {
            // Parsing happens in the constructor, so MeltaniaRules and the base options are set before
            // any GetStartup call.
            Parse(args, this);
        }

        [CommandLine.Option('n', "nbarules", Required = false)]
        public bool MeltaniaRules { get; set; }

        public override Startup GetStartup()
        {
            return new Startup(GetEnvironmentType(), SupportMode, MeltaniaRules);
        }

        /// <summary>
        /// Same as the overload above, except that it also passes a fixed web host port to Startup.
        /// </summary>
        public override Startup GetStartup(int webHostPort)
        {
            return new Startup(GetEnvironmentType(), SupportMode, webHostPort, MeltaniaRules);
        }
    }
}
