/*
 * Selects the ruleset for a volleyball discipline from configuration. The section it reads depends
 * on the static AppConfig.League, so League must be set before any call.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using System.Linq;

    using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

    using Microsoft.Extensions.Configuration;

    public class RulesetProvider
    {
        private readonly IConfigurationRoot _configuration;

        public RulesetProvider(IConfigurationRoot configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Binds the league's section on every call. If the section binds to null, Single fails. It
        /// also throws InvalidOperationException when no discipline ruleset matches or more than
        /// one does.
        /// </summary>
        public Ruleset GetRuleset(VolleyballDiscipline discipline)
        {
            // Any league other than International uses the ALTAVAN rulesets.
            var sectionName = AppConfig.League == VolleyballLeague.International
                                  ? "internationalLeagueRulesets"
                                  : "altavanLeagueRulesets";

            return _configuration.GetSection(sectionName)
                                 .Get<LeagueRuleset>()
                                 .DisciplineRulesets.Single(x => x.DisciplineType == discipline);
        }
    }
}
