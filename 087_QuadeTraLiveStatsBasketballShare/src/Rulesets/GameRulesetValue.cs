/*
 * Per-fixture state holding the fixture's ruleset, null until a rules update event sets it.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;

using QuadeTra.LiveStats.Basketball.Rulesets;
using Aggregation;

public sealed class GameRulesetValue : AggregatedValueBase
{
    public IGameRuleset GameRuleset { get; set; }
}
