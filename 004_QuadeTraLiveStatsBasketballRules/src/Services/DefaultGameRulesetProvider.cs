/*
 * Produces the default ruleset. Each Get call builds a new GameRuleset from a base ruleset,
 * passing ten sections through unchanged. It rebuilds Foul and Game so that two configuration
 * flags can be overridden by optional remote values, and a null remote value keeps the base
 * ruleset's flag.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Services;

public sealed class DefaultGameRulesetProvider : IDefaultGameRulesetProvider
{
    private readonly IGameRuleset _defaultGameRuleset;
    /// <summary>
    /// Null means there is no remote setting: null keeps the base UseCompensationFouls value, while
    /// false turns it off even if the base has it on.
    /// </summary>
    private readonly bool? _remoteEnableCompensationFouls;
    private readonly bool? _remoteIsEmptyPeriodInsertionEnabled;

    public DefaultGameRulesetProvider(
        IGameRuleset defaultGameRuleset,
        bool? remoteEnableCompensationFouls,
        bool? remoteIsEmptyPeriodInsertionEnabled)
    {
        _defaultGameRuleset = defaultGameRuleset;
        _remoteEnableCompensationFouls = remoteEnableCompensationFouls;
        _remoteIsEmptyPeriodInsertionEnabled = remoteIsEmptyPeriodInsertionEnabled;
    }

    public IGameRuleset Get()
    {
        // The nested with copies change only the one flag inside each Configuration and keep every
        // other Foul and Game setting from the base. Every GameRuleset member is required, so a
        // section added there must also be set here.
        return new GameRuleset
        {
            HeadCoachChallenge = _defaultGameRuleset.HeadCoachChallenge,
            Foul = _defaultGameRuleset.Foul with
            {
                Configuration = _defaultGameRuleset.Foul.Configuration with
                {
                    UseCompensationFouls = _remoteEnableCompensationFouls ?? _defaultGameRuleset.Foul.Configuration.UseCompensationFouls
                }
            },
            FightingFoul = _defaultGameRuleset.FightingFoul,
            Setup = _defaultGameRuleset.Setup,
            Shot = _defaultGameRuleset.Shot,
            Game = _defaultGameRuleset.Game with
            {
                Configuration = _defaultGameRuleset.Game.Configuration with
                {
                    IsEmptyPeriodInsertionEnabled = _remoteIsEmptyPeriodInsertionEnabled ?? _defaultGameRuleset.Game.Configuration.IsEmptyPeriodInsertionEnabled
                }
            },
            FreeThrow = _defaultGameRuleset.FreeThrow,
            Timeout =  _defaultGameRuleset.Timeout,
            Turnover = _defaultGameRuleset.Turnover,
            Report = _defaultGameRuleset.Report,
            Scoreboard = _defaultGameRuleset.Scoreboard,
            Flag = _defaultGameRuleset.Flag
        };
    }
}
