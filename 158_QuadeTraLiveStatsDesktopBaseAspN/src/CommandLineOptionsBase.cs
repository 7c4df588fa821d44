/*
 * Command-line switches that a subclass turns into a startup model, with helpers to parse the
 * arguments and to map the environment flags to an EnvironmentType.
 */
using CommandLine;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    public abstract class CommandLineOptionsBase<T> where T : StartupModelBase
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

        /// <summary>
        /// The bootstrapper strips surrounding double quotes from this value, and uses a local
        /// application-data folder when it is blank.
        /// </summary>
        [Option('f', "profile")]
        public string ProfilePath { get; set; }

        [Option('h', "disableHardwareAcceleration")]
        public bool DisableHardwareAcceleration { get; set; }

        [Option("webHostPort")]
        public string WebHostPort { get; set; }

        public abstract T GetStartup();
        public abstract T GetStartup(int webHostPort);

        protected void Parse<TOptions>(string[] args, TOptions options) where TOptions : class
        {
            // With no arguments, the options object is left exactly as passed in.
            if (args == null || args.Length == 0) return;

            Parser.Default.ParseArguments(() => options, args);
        }

        /// <summary>
        /// Test wins over UAT, and UAT wins over production. With no flag set, it returns null,
        /// which lets the bootstrapper reuse an existing environment.
        /// </summary>
        protected EnvironmentType? GetEnvironmentType()
        {
            if (TestEnvironment) return EnvironmentType.Test;
            if (UatEnvironment) return EnvironmentType.Uat;
            if (ProdEnvironment) return EnvironmentType.Production;

            return null;
        }
    }
}
