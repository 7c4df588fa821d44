/*
 * Returns a ruleset for a given fixture id, or a default one needing no id.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Services
{
    public interface IGameRulesetProvider
    {
        IGameRuleset GetGameRuleset(string fixtureId);
        IGameRuleset GetDefaultGameRuleset();
    }
}
