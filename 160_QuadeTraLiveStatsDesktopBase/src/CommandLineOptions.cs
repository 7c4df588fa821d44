/*
 * Command line options parsed with the CommandLine library, plus helpers that turn the environment
 * and port strings into typed values. Unrecognised environment names and unparsable ports become
 * null rather than errors.
 */
using CommandLine;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Properties;

namespace QuadeTra.LiveStats.DesktopBase
{
    public sealed class CommandLineOptions
    {
        [Option('e', "env", Required = false)] public string Environment { get; set; }
        /// <summary>
        /// Defaults to true, so an instance built without parsing arguments is a desktop run.
        /// </summary>
        [Option('d', "desktop", Required = false)] public bool IsDesktop { get; set; } = true;
        [Option('l', "league", Required = false)] public string League { get; set; }
        [Option('p', "profile", Required = false)] public string ProfilePath { get; set; }
        [Option('w', "webHostPort", Required = false)] public string WebHostPort { get; set; }
        [Option('h', "disableHardwareAcceleration", Required = false)] public bool DisableHardwareAcceleration { get; set; }
        [Option('s', "support", Required = false)] public bool IsSupport { get; set; }
        [Option('a', "app", Required = false)] public string ApplicationType { get; set; }

        /// <summary>
        /// Case-insensitive: "UAT" and "uat" both map to Uat; any other text, or no option, gives
        /// null.
        /// </summary>
        public EnvironmentType? GetEnvironmentType()
        {
            return Environment?.ToLowerInvariant() switch
                   {
                       "test" => EnvironmentType.Test,
                       "uat" => EnvironmentType.Uat,
                       "prod" => EnvironmentType.Production,
                       _ => null
                   };
        }

        /// <summary>
        /// "8080" gives 8080; empty, missing or non-numeric text such as "80a" gives null. The port
        /// range is not checked here.
        /// </summary>
        public int? GetWebHostPort()
        {
            if (string.IsNullOrEmpty(WebHostPort))
            {
                return null;
            }
            if (int.TryParse(WebHostPort, out var port))
            {
                return port;
            }
            return null;
        }

        /// <summary>
        /// With null or empty args the parser is not run and the defaults are returned. A parse
        /// failure throws with the localized argument error message; on success the parsed instance
        /// replaces the default one.
        /// </summary>
        public static CommandLineOptions Parse(string[] args)
        {
            var options = new CommandLineOptions();
            if ((args != null) && (args.Length > 0))
            {
                Parser.Default.ParseArguments<CommandLineOptions>(args).WithParsed(o => { options = o; }).WithNotParsed(_ => { throw new System.Exception(Resources.Error_ApplicationArguments); });
            }
            return options;
        }
    }
}
