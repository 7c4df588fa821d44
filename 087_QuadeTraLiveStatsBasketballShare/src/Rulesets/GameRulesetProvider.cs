/*
 * Builds the basketball ruleset for one fixture by reading the game rules stored in that fixture's
 * action log and laying them over a default ruleset. GetGameRuleset gets the fixture's action log
 * value through the aggregator and takes the default ruleset from the injected default provider.
 * When no rules are recorded, it returns the default unchanged. Otherwise it copies the default
 * sections and replaces only the fields that the extension methods derive from the rules DTO.
 * GetGameRules returns that same DTO without any conversion.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;

/// <summary>
/// Implements both provider interfaces, so one instance can serve the raw rules DTO and the ruleset
/// built from it.
/// </summary>
public sealed class GameRulesetProvider : IGameRulesProvider, IGameRulesetProvider
{
    /// <summary>
    /// Holds the per-fixture game rules; each call reads the current action log value again, so
    /// nothing is cached in this class.
    /// </summary>
    private readonly IActionLogAggregator _actionLogAggregator;
    private readonly IDefaultGameRulesetProvider _defaultGameRulesetProvider;

    public GameRulesetProvider(
        IDefaultGameRulesetProvider defaultGameRulesetProvider,
        IActionLogAggregator actionLogAggregator)
    {
        _defaultGameRulesetProvider = defaultGameRulesetProvider;
        _actionLogAggregator = actionLogAggregator;
    }

    /// <inheritdoc />
    public IGameRuleset GetGameRuleset(string fixtureId)
    {
        GameRulesInfoDto? gameRulesInfo = _actionLogAggregator.GetOrCreateActionLogValue(fixtureId).GameRules;

        // Fetched before the null check because both paths need it: it is the whole result when
        // rules are missing and the base for the unchanged sections otherwise.
        IGameRuleset defaultGameRuleset = GetDefaultGameRuleset();

        //use default rules if no game rules are available
        if (gameRulesInfo == null)
        {
            return defaultGameRuleset;
        }

        // Foul, Shot, Game and Turnover use record 'with' copies, so any default field not named
        // below carries over. For example, a default foul setting other than the five listed stays
        // as the default provides it. Timeout is instead built with new(), so any timeout property
        // not assigned here takes its type's initial value rather than the default ruleset's.
        return new GameRuleset
        {
            HeadCoachChallenge = defaultGameRuleset.HeadCoachChallenge,
            Foul = defaultGameRuleset.Foul with
            {
                FoulsPerPlayerPerGame = gameRulesInfo.ToGameRulesetFoulsPerPlayerPerGame(),
                FoulsPerTeamBeforeBonus = gameRulesInfo.ToGameRulesetFoulsPerTeamBeforeBonus(),
                FoulsTechnical = gameRulesInfo.ToGameRulesetFoulsTechnical(),
                NumberOfTeamFoulsBeforeOneAndOne = gameRulesInfo.ToGameRulesetNumberOfTeamFoulsBeforeOneAndOne(),
                IsCourtLocationSupported = gameRulesInfo.IsCourtLocationForFoulSupported
            },
            Setup = defaultGameRuleset.Setup,
            Shot = defaultGameRuleset.Shot with { IsCourtLocationSupported = gameRulesInfo.IsCourtLocationForShotSupported },
            Game = defaultGameRuleset.Game with
            {
                NumberOfPeriods = gameRulesInfo.ToGameRulesetNumberOfPeriods(),
                PeriodLengthInSeconds = gameRulesInfo.ToGameRulesetPeriodLengthInSeconds(),
                OverTimePeriodLengthInSeconds = gameRulesInfo.ToGameRulesetOverTimePeriodLengthInSeconds(),
                ShotClockLengthInSeconds = gameRulesInfo.ToGameRulesetShotClockLengthInSeconds(),
                BreakHalfLengthInSeconds = gameRulesInfo.ToGameRulesetBreakHalfLengthInSeconds(),
                BreakPeriodLengthInSeconds = gameRulesInfo.ToGameRulesetBreakPeriodLengthInSeconds(),
                IsDeadBallReboundEnabled = gameRulesInfo.ToGameRulesetIsDeadBallReboundEnabled(),
                IsDeadBallAfterJumpBallTeamRebound = gameRulesInfo.ToGameRulesetIsDeadBallAfterJumpBallTeamRebound(),
                IsDeadBallReboundAfterShotClockViolation = gameRulesInfo.ToGameRulesetIsDeadBallReboundAfterShotClockViolation(),
                JumpBallStartsOvertimePeriods = gameRulesInfo.ToGameRulesetJumpBallStartsOvertimePeriods(),
                RegisterOffensiveReboundForShotClockViolation = gameRulesInfo.ToGameRulesetRegisterOffensiveReboundForShotClockViolation(),
                PossessionHandling = gameRulesInfo.ToGameRulesetPossessionHandling(),
            },
            Timeout = new()
            {
                MaxTimeoutsInPeriod1 = gameRulesInfo.ToGameRulesetMaxTimeoutsInPeriod1(),
                MaxTimeoutsInPeriod2 = gameRulesInfo.ToGameRulesetMaxTimeoutsInPeriod2(),
                MaxTimeoutsInPeriod3 = gameRulesInfo.ToGameRulesetMaxTimeoutsInPeriod3(),
                MaxTimeoutsInPeriod4 = gameRulesInfo.ToGameRulesetMaxTimeoutsInPeriod4(),
                MaxTimeoutsInHalf1 = gameRulesInfo.ToGameRulesetMaxTimeoutsInHalf1(),
                MaxTimeoutsInHalf2 = gameRulesInfo.ToGameRulesetMaxTimeoutsInHalf2(),
                MaxTimeoutsInOvertime = gameRulesInfo.ToGameRulesetMaxTimeoutsInOvertime(),
                TimeoutCountingStyle = gameRulesInfo.ToGameRulesetTimeoutCountingStyle(),
                AvailableTimeoutTypes = gameRulesInfo.ToGameRulesetAvailableTimeoutTypes(),
            },
            Turnover = defaultGameRuleset.Turnover with { IsCourtLocationSupported = gameRulesInfo.IsCourtLocationForTurnoverSupported },
            FreeThrow = defaultGameRuleset.FreeThrow,
            Report = defaultGameRuleset.Report,
            Scoreboard = defaultGameRuleset.Scoreboard,
            Flag = defaultGameRuleset.Flag,
            FightingFoul = defaultGameRuleset.FightingFoul,
        };
    }

    /// <inheritdoc />
    public IGameRuleset GetDefaultGameRuleset()
    {
        // Delegates on every call, so GetGameRuleset makes one request to the default provider
        // each time it runs.
        return _defaultGameRulesetProvider.Get();
    }
    
    /// <inheritdoc />
    public GameRulesInfoDto GetGameRules(string fixtureId)
    {
        // Passes the stored rules through with no default substituted; GetGameRuleset reads the
        // same value and uses the default ruleset when it is null.
        return _actionLogAggregator.GetOrCreateActionLogValue(fixtureId).GameRules;
    }
}
