/*
 * Supplies league rulesets, either for a given fixture or with no fixture, and raises an event
 * when the league ruleset is updated.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface ILeagueRulesetService
    {
        event EventHandler<EventArgsBase> LeagueRulesetUpdated;
        ILeagueRuleset GetLeagueRuleset(string fixtureId);
        ILeagueRuleset GetLeagueRuleset();
    }
}
