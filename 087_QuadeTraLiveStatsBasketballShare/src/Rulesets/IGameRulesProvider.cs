/*
 * Extends the ruleset provider with a lookup of the game rules for one fixture by its id.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;

public interface IGameRulesProvider : IGameRulesetProvider
{
    GameRulesInfoDto GetGameRules(string fixtureId);
}
