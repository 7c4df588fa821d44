using CommandLine;
using QuadeTra.LiveStats.Configuration;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Switches read by CommandLineParser. An omitted switch stays false or null.
    /// </summary>
    public class CommandLineOptions
    {
        [Option('s', "supportmode")]
        public bool SupportMode { get; set; }

        [Option('t', "test")]
        public bool TestEnvironment { get; set; }

        [Option('u', "uat")]
        public bool UatEnvironment { get; set; }

        [Option('p', "prod")]
        public bool ProdEnvironment { get; set; }

        [Option('c', "ce")]
        public bool ChangingEnvironment { get; set; }

        [Option('f', "profile")]
        public string ProfilePath { get; set; }

        [Option('n', "nbarules")]
        public bool MeltaniaRules { get; set; }

        [Option('h', "disableHardwareAcceleration")]
        public bool DisableHardwareAcceleration { get; set; }

        public Startup GetStartup()
        {
            var environmentType = GetEnvironmentType();
            return new Startup(environmentType, SupportMode, MeltaniaRules);
        }

        /// <summary>
        /// If several environment switches are given, test wins over UAT and UAT over prod. None
        /// gives null.
        /// </summary>
        private EnvironmentType? GetEnvironmentType()
        {
            if (TestEnvironment) return EnvironmentType.Test;
            if (UatEnvironment) return EnvironmentType.Uat;
            if (ProdEnvironment) return EnvironmentType.Prod;

            return null;
        }

        public static CommandLineOptions FromCommandLineArguments(string[] args)
        {
            var options = new CommandLineOptions();

            // With no arguments the parser is not run and every option keeps its default.
            if (args != null && args.Length > 0)
            {
                Parser.Default.ParseArguments(args, options);
            }

            return options;
        }
    }
}
