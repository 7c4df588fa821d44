/*
 * Reads league rules from a JSON file shipped with the application and copies feature-toggle flags
 * into the domain's game feature settings. Both methods are static and keep no state between
 * calls, so they can be called in any order.
 */
using System.IO;
using System.Reflection;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using Microsoft.Extensions.Configuration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure
{
    public static class RulesetLoader
    {
        /// <summary>
        /// The file name is the lowercased enum name, so League.Altavan loads "Rulesets/altavan.json"
        /// next to the entry assembly.
        /// </summary>
        public static LeagueRuleset LoadLeagueRuleset(Configuration.League league)
        {
            // Load the Ruleset from the Json file
            var configurationBuilder = new ConfigurationBuilder();
            // The base path is the entry assembly's folder, not the working directory, so the
            // lookup does not depend on where the app was launched from. Optional is false, so a
            // missing file throws at Build, and reloadOnChange is true.
            IConfigurationRoot configuration = configurationBuilder.SetBasePath(Path.GetDirectoryName((Assembly.GetEntryAssembly()?.Location)))
                .AddJsonFile($"Rulesets/{league.ToString().ToLowerInvariant()}.json", false, true)
                .Build();

            // Get binds the top-level JSON keys to LeagueRuleset properties by name.
            LeagueRuleset leagueRules = configuration.Get<LeagueRuleset>();

            return leagueRules;
        }

        public static GameFeatures LoadGameFeatures(FeatureToggle featureToggle)
        {
            // Copies five flags one to one; a flag added to FeatureToggle reaches GameFeatures
            // only once it is also set here.
            var feature = new GameFeatures
            {
                IsChallengeEnabled = featureToggle.IsChallengeEnabled,
                IsCoinTossCaptainSelectionEnabled = featureToggle.IsCoinTossCaptainSelectionEnabled,
                IsMedicalAssistanceEnabled = featureToggle.IsMedicalAssistanceEnabled,
                IsProtestEnabled = featureToggle.IsProtestEnabled,
                IsPrintSettingsEnabled = featureToggle.IsPrintSettingsEnabled
            };

            return feature;
        }
    }
}
