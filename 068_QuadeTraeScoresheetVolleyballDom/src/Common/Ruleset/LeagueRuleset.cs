/*
 * Pairs a league with its list of rulesets, one per discipline; LeagueRulesetExtensions.GetRuleset
 * picks one entry from that list by discipline type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset
{
    [DataContract]
    public class LeagueRuleset
    {
        [DataMember(Name = "league")]
        public VolleyballLeague League { get; set; }

        [DataMember(Name = "disciplineRulesets")]
        public List<Ruleset> DisciplineRulesets { get; set; }
    }
}
