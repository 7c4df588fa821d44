/*
 * Command-line flags, each bound to a short and long name; GetEnvironmentType reduces the
 * environment switches to one value.
 */
using CommandLine;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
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

        /// <summary>
        /// Precedence is Test, then Uat, then Production, so "-t -p" gives Test; the "ce" flag is
        /// not read, and no flag gives null.
        /// </summary>
        internal EnvironmentType? GetEnvironmentType()
        {
            if (TestEnvironment) { return EnvironmentType.Test; }
            if (UatEnvironment) { return EnvironmentType.Uat; }
            if (ProdEnvironment) { return EnvironmentType.Production; }

            return null;
        }
    }
}
