/*
 * Picks the ruleset for one discipline from a league's rulesets by comparing the two discipline
 * enums by name, ignoring case, since they are different types. Single throws when no ruleset or
 * more than one matches.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using Ruleset = QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Ruleset;
using VolleyballDiscipline = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballDiscipline;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Extensions;

public static class LeagueRulesetExtensions
{
    public static Ruleset GetRuleset(this LeagueRuleset leagueRuleset, VolleyballDiscipline discipline) =>
        leagueRuleset.DisciplineRulesets.Single(x => string.Equals(x.DisciplineType.ToString(), discipline.ToString(), StringComparison.InvariantCultureIgnoreCase));
}
