/*
 * Holds the one LeagueRuleset passed at construction and exposes it read-only.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;

public sealed class LeagueRulesetProvider(LeagueRuleset leagueRuleset)
{
    public LeagueRuleset LeagueRuleset { get; } = leagueRuleset;
}
