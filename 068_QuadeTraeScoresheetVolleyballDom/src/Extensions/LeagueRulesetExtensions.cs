/*
 * Finds the ruleset for a discipline in a league ruleset. Single throws if no entry matches the
 * discipline, or if more than one does.
 */
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions
{
    public static class LeagueRulesetExtensions
    {
        public static Ruleset GetRuleset(this LeagueRuleset leagueRuleset, VolleyballDiscipline discipline)
        {
            return leagueRuleset.DisciplineRulesets.Single(x => x.DisciplineType == discipline);
        }
    }
}
