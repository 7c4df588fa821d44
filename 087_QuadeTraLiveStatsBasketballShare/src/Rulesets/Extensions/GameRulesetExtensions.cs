/*
 * Picks the variant of a rule that fits a game, and builds a game ruleset from a rules message.
 * Get chooses among a Rule<T>'s plain, men's, women's and wheelchair values from the general game
 * info. ApplyRules copies an existing ruleset into a new GameRuleset. It overlays the foul, shot,
 * game, timeout and turnover settings with values read from the rules DTO, mostly through its
 * ToGameRuleset conversion methods. The other sections pass through as the same objects.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;

using System;
using DataContracts;
using DataContracts.Events;
using DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;

public static class GameRulesetExtensions
{
    /// <summary>
    /// The wheelchair check runs before the gender check, so a wheelchair game returns
    /// rule.Wheelchair even when its gender is Male or Female.
    /// </summary>
    public static T Get<T>(this Rule<T> rule, GeneralGameInfoDtoV2 generalGameInfo)
    {
        // With no game info there is nothing to choose by, so the plain Value is the fallback.
        if (generalGameInfo == null)
        {
            return rule.Value;
        }

        if (generalGameInfo.GameType == GameTypeDto.WheelchairBasketball)
        {
            return rule.Wheelchair;
        }

        // For example, a non-wheelchair game with Gender Female returns rule.Women. Unspecified
        // falls back to Value, and any other enum value throws ArgumentOutOfRangeException.
        return generalGameInfo.Gender switch
        {
            GenderDto.Unspecified => rule.Value,
            GenderDto.Male => rule.Men,
            GenderDto.Female => rule.Women,
            _ => throw new ArgumentOutOfRangeException(nameof(generalGameInfo.Gender), generalGameInfo.Gender, null),
        };
    }

    /// <summary>
    /// The source ruleset is never modified. The with expressions copy its records, and the result
    /// is a new object, so callers can keep using the ruleset they passed in.
    /// </summary>
    public static IGameRuleset ApplyRules(this IGameRuleset ruleset, GameRulesInfoDto gameRules)
    {
        // With no rules the caller gets back the very instance it passed, not a copy.
        if (gameRules == null)
        {
            return ruleset;
        }

        // Timeout is built fresh rather than copied with with, so only the properties assigned
        // here are set. EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes is the one timeout
        // setting carried over from the source. A few flags are read straight from DTO properties,
        // such as IsBallPossessionEnabled, IsTurnoverEnabled and the court-location flags, while
        // the rest go through conversion methods.
        var result = new GameRuleset
        {
            HeadCoachChallenge = ruleset.HeadCoachChallenge,
            Foul = ruleset.Foul with
            {
                FoulsPerPlayerPerGame = gameRules.ToGameRulesetFoulsPerPlayerPerGame(),
                FoulsPerTeamBeforeBonus = gameRules.ToGameRulesetFoulsPerTeamBeforeBonus(),
                FoulsTechnical = gameRules.ToGameRulesetFoulsTechnical(),
                NumberOfTeamFoulsBeforeOneAndOne = gameRules.ToGameRulesetNumberOfTeamFoulsBeforeOneAndOne(),
                IsCourtLocationSupported = gameRules.IsCourtLocationForFoulSupported,
            },
            FightingFoul = ruleset.FightingFoul,
            Setup = ruleset.Setup,
            Shot = ruleset.Shot with
            {
                IsCourtLocationSupported = gameRules.IsCourtLocationForShotSupported
            },
            Game = ruleset.Game with
            {
                NumberOfPeriods = gameRules.ToGameRulesetNumberOfPeriods(),
                PeriodLengthInSeconds = gameRules.ToGameRulesetPeriodLengthInSeconds(),
                OverTimePeriodLengthInSeconds = gameRules.ToGameRulesetOverTimePeriodLengthInSeconds(),
                ShotClockLengthInSeconds = gameRules.ToGameRulesetShotClockLengthInSeconds(),
                BreakHalfLengthInSeconds = gameRules.ToGameRulesetBreakHalfLengthInSeconds(),
                BreakPeriodLengthInSeconds = gameRules.ToGameRulesetBreakPeriodLengthInSeconds(),
                IsDeadBallReboundEnabled = gameRules.ToGameRulesetIsDeadBallReboundEnabled(),
                IsDeadBallAfterJumpBallTeamRebound = gameRules.ToGameRulesetIsDeadBallAfterJumpBallTeamRebound(),
                IsDeadBallReboundAfterShotClockViolation = gameRules.ToGameRulesetIsDeadBallReboundAfterShotClockViolation(),
                JumpBallStartsOvertimePeriods = gameRules.ToGameRulesetJumpBallStartsOvertimePeriods(),
                RegisterOffensiveReboundForShotClockViolation = gameRules.ToGameRulesetRegisterOffensiveReboundForShotClockViolation(),
                PossessionHandling = gameRules.ToGameRulesetPossessionHandling(),
                IsBallPossessionEnabled = gameRules.IsBallPossessionEnabled,
                IsShootingDirectionEnabled = gameRules.ToGameRulesetIsShootingDirectionEnabled(),
                IsTeamBenchLocationEnabled = gameRules.ToGameRulesetIsTeamBenchLocationEnabled()
            },
            Timeout = new TimeoutRules
            {
                MaxTimeoutsInPeriod1 = gameRules.ToGameRulesetMaxTimeoutsInPeriod1(),
                MaxTimeoutsInPeriod2 = gameRules.ToGameRulesetMaxTimeoutsInPeriod2(),
                MaxTimeoutsInPeriod3 = gameRules.ToGameRulesetMaxTimeoutsInPeriod3(),
                MaxTimeoutsInPeriod4 = gameRules.ToGameRulesetMaxTimeoutsInPeriod4(),
                MaxTimeoutsInHalf1 = gameRules.ToGameRulesetMaxTimeoutsInHalf1(),
                MaxTimeoutsInHalf2 = gameRules.ToGameRulesetMaxTimeoutsInHalf2(),
                MaxTimeoutsInOvertime = gameRules.ToGameRulesetMaxTimeoutsInOvertime(),
                TimeoutCountingStyle = gameRules.ToGameRulesetTimeoutCountingStyle(),
                AvailableTimeoutTypes = gameRules.ToGameRulesetAvailableTimeoutTypes(),
                EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes = ruleset.Timeout.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes
            },
            Turnover = ruleset.Turnover with
            {
                IsTurnoverEnabled = gameRules.IsTurnoverEnabled,
                IsCourtLocationSupported = gameRules.IsCourtLocationForTurnoverSupported,
            },
            FreeThrow = ruleset.FreeThrow,
            Report = ruleset.Report,
            Scoreboard = ruleset.Scoreboard,
            Flag = ruleset.Flag
        };

        // The concrete GameRuleset is returned as IGameRuleset, so callers see the same interface
        // whether or not rules were applied.
        return result;
    }
}
