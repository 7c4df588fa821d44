/*
 * Supplies one IGameRuleset through a parameterless Get, with no fixture to choose by.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Services
{
    public interface IDefaultGameRulesetProvider
    {
        IGameRuleset Get();
    }
}
