/*
 * Holds the command-line switches filled by CommandLineParser and maps the env and league strings
 * onto enums. GetEnvironmentType and GetEnvironmentTypeArg convert in opposite directions using
 * the same three constants, so an environment type can become an argument and be parsed back.
 * FromCommandLineArguments returns an all-default instance when no arguments are given.
 */
using System;
using System.Linq;
using CommandLine;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure
{
    public class CommandLineOptions
    {
        /// <summary>
        /// Shared by both conversion directions; matching is exact and case-sensitive.
        /// </summary>
        private const string TestEnvironmentArgValue = "test";
        private const string UatEnvironmentArgValue = "uat";
        private const string ProdEnvironmentArgValue = "prod";

        [Option('e', "env")]
        public string Environment { get; set; }

        [Option('l', "league")]
        public string League { get; set; }

        [Option('c', "ce")]
        public bool ChangingEnvironment { get; set; }

        [Option('f', "profile")]
        public string ProfilePath { get; set; }

        /// <summary>
        /// Returns null for a missing or unrecognised value, for example "Prod". Start treats null
        /// as keeping the current environment or choosing Production.
        /// </summary>
        public EnvironmentType? GetEnvironmentType()
        {
            switch (Environment)
            {
                case TestEnvironmentArgValue:
                    return EnvironmentType.Test;
                case UatEnvironmentArgValue:
                    return EnvironmentType.Uat;
                case ProdEnvironmentArgValue:
                    return EnvironmentType.Production;
            }

            return null;
        }

        /// <summary>
        /// Unlike the env switch, a missing or unrecognised league throws; only lowercase "altavan"
        /// and "international" match.
        /// </summary>
        public VolleyballLeague GetVolleyballLeague()
        {
            switch (League)
            {
                case "altavan":
                    return VolleyballLeague.Altavan;
                case "international":
                    return VolleyballLeague.International;
            }

            throw new ArgumentOutOfRangeException(nameof(League), League, null);
        }

        /// <summary>
        /// The inverse of GetEnvironmentType, so Production becomes "prod"; any other enum value
        /// throws.
        /// </summary>
        public static string GetEnvironmentTypeArg(EnvironmentType environmentType)
        {
            string result;
            switch (environmentType)
            {
                case EnvironmentType.Production:
                    result = ProdEnvironmentArgValue;
                    break;
                case EnvironmentType.Uat:
                    result = UatEnvironmentArgValue;
                    break;
                case EnvironmentType.Test:
                    result = TestEnvironmentArgValue;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null);
            }

            return result;
        }

        /// <summary>
        /// Null or empty args give defaults, meaning null strings and false for
        /// ChangingEnvironment. Any parse error throws a generic Exception instead of returning
        /// partial options.
        /// </summary>
        public static CommandLineOptions FromCommandLineArguments(string[] args)
        {
            var options = new CommandLineOptions();
            
            if (args != null && args.Any())
            {
                Parser.Default.ParseArguments<CommandLineOptions>(args)
                    .WithParsed(o => { options = o; })
                    .WithNotParsed(errors => { throw new Exception("Failed to parse application arguments."); });
            }

            return options;
        }
    }
}
