/*
 * Loads league and application settings into static fields of Config<T>, with one separate pair of
 * fields for each type argument T. LoadLeagueConfig must run first, either with a given league or
 * by reading leagueConfig.json. Both LoadAppConfig overloads build their file path from
 * LeagueConfig.League, so they throw if it has not run. The accessors throw until the matching
 * load has run. Files are resolved against the directory of the assembly that calls the load
 * method.
 */
using System.IO;
using System.Reflection;
using Microsoft.Extensions.Configuration;

namespace QuadeTra.LiveStats.Configuration.Configs
{
    public static class Config<T>
    {
        private static AppConfig? _appConfig;
        private static LeagueConfig<T> _leagueConfig;

        public static AppConfig AppConfig
        {
            get
            {
                if (_appConfig == null)
                {
                    throw new global::System.NullReferenceException("Configuration is not loaded. Call LoadAppConfig explicitly before using it.");
                }

                return _appConfig;
            }
        }

        public static LeagueConfig<T> LeagueConfig
        {
            get
            {
                if (_leagueConfig == null)
                {
                    throw new global::System.NullReferenceException("Configuration is not loaded. Call LoadLeagueConfig explicitly before using it.");
                }

                return _leagueConfig;
            }
        }

        /// <summary>
        /// Sets the league directly without reading any file.
        /// </summary>
        public static void LoadLeagueConfig(T league)
        {
            _leagueConfig = new LeagueConfig<T>
            {
                League = league
            };
        }

        public static void LoadLeagueConfig()
        {
            // The JSON source is not optional, so a missing leagueConfig.json throws when Build
            // runs.
            var builder = new ConfigurationBuilder()
                .SetBasePath(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location))
                .AddJsonFile("leagueConfig.json", false, true);

            var configuration = builder.Build();

            // Get makes a one-time copy, so file reloads do not update _leagueConfig, and it
            // returns null when the file has no values.
            _leagueConfig = configuration.Get<LeagueConfig<T>>();
        }

        public static void LoadAppConfig()
        {
            // The file name is the league lowercased, for example a league Meltania reads
            // AppConfig/meltania.json.
            var builder = new ConfigurationBuilder()
                .SetBasePath(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location))
                .AddJsonFile($"AppConfig/{LeagueConfig.League.ToString().ToLowerInvariant()}.json", false, true);

            var configuration = builder.Build();

            // Same as the league file: a missing file throws, and the bound AppConfig does not
            // follow later file changes.
            _appConfig = configuration.Get<AppConfig>();
        }

        public static void LoadAppConfig(Application.ApplicationType type)
        {
            // Adds the application type folder, for example AppConfig/LiveStats/meltania.json; the type
            // name keeps its casing while the league is lowercased.
            var builder = new ConfigurationBuilder()
                .SetBasePath(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location))
                .AddJsonFile($"AppConfig/{type.ToString()}/{LeagueConfig.League.ToString().ToLowerInvariant()}.json", false, true);

            var configuration = builder.Build();

            _appConfig = configuration.Get<AppConfig>();
        }
    }
}
