/*
 * Converts a GameRules object into ruleset-model values. Most settings are wrapped in a Rule<T>
 * with Value set. Durations become whole seconds, and enums are mapped member by member from the
 * data-contract or domain enum to the ruleset enum. The boolean settings are returned as plain
 * bools without a wrapper. Each conversion stands on its own, so callers use only the ones they
 * need. An enum value with no mapping throws ArgumentOutOfRangeException; it is never replaced by
 * a default.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

internal static class GameRulesExtensions
{
    internal static Rule<int> ToGameRulesetNumberOfPeriods(this GameRules gameRules) => new() { Value = gameRules.NumberOfPeriods };
    /// <summary>
    /// The int cast truncates toward zero instead of rounding, so a PeriodLength of 10:00.9 gives
    /// 600 and any fraction of a second is dropped; the overtime, shot clock and break conversions
    /// below do the same.
    /// </summary>
    internal static Rule<int> ToGameRulesetPeriodLengthInSeconds(this GameRules gameRules) => new() { Value = (int)gameRules.PeriodLength.TotalSeconds };
    internal static Rule<int> ToGameRulesetOverTimePeriodLengthInSeconds(this GameRules gameRules) => new() { Value = (int)gameRules.OverTimePeriodLength.TotalSeconds };
    internal static Rule<int> ToGameRulesetShotClockLengthInSeconds(this GameRules gameRules) => new() { Value = (int)gameRules.ShotClockLength.TotalSeconds };
    internal static Rule<int> ToGameRulesetBreakPeriodLengthInSeconds(this GameRules gameRules) => new() { Value = (int)gameRules.BreakPeriodLength.TotalSeconds };
    internal static Rule<int> ToGameRulesetBreakHalfLengthInSeconds(this GameRules gameRules) => new() { Value = (int)gameRules.BreakHalfLength.TotalSeconds };
    /// <summary>
    /// Foul counts are copied unchanged with no range check, so a count of zero or a negative count
    /// passes through as it is.
    /// </summary>
    internal static Rule<int> ToGameRulesetFoulsPerPlayerPerGame(this GameRules gameRules) => new() { Value = gameRules.NumberOfAllowedPersonalFouls };
    internal static Rule<int> ToGameRulesetNumberOfTeamFoulsBeforeOneAndOne(this GameRules gameRules) => new() { Value = gameRules.NumberOfTeamFoulsBeforeOneAndOne };
    internal static Rule<int> ToGameRulesetFoulsPerTeamBeforeBonus(this GameRules gameRules) => new() { Value = gameRules.NumberOfTeamFoulsBeforeBonus };
    internal static Rule<int> ToGameRulesetFoulsTechnical(this GameRules gameRules) => new() { Value = gameRules.NumberOfAllowedTechnicalFouls };
    internal static Rule<Rulesets.Models.Actions.TimeoutCountingStyle> ToGameRulesetTimeoutCountingStyle(this GameRules gameRules)
    {
        // Only Half, Unlimited and Period have arms; any other TimeoutCountingStyleDto value,
        // including one cast from an unnamed number, throws instead of falling back to a default.
        var timeoutCountingStyle = gameRules.TimeoutCountingStyle switch
        {
            Basketball.DataContracts.TimeoutCountingStyleDto.Half => Rulesets.Models.Actions.TimeoutCountingStyle.Half,
            Basketball.DataContracts.TimeoutCountingStyleDto.Unlimited => Rulesets.Models.Actions.TimeoutCountingStyle.Unlimited,
            Basketball.DataContracts.TimeoutCountingStyleDto.Period => Rulesets.Models.Actions.TimeoutCountingStyle.Period,
            _ => throw new ArgumentOutOfRangeException(nameof(gameRules.TimeoutCountingStyle), gameRules.TimeoutCountingStyle, null)
        };
        return new Rule<Rulesets.Models.Actions.TimeoutCountingStyle>() { Value = timeoutCountingStyle };
    }

    /// <summary>
    /// Each timeout limit is copied separately; nothing here checks the limits against the counting
    /// style or against each other.
    /// </summary>
    internal static Rule<int> ToGameRulesetMaxTimeoutsInPeriod1(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod1 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInPeriod2(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod2 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInPeriod3(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod3 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInPeriod4(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod4 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInHalf1(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountHalf1 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInHalf2(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountHalf2 };
    internal static Rule<int> ToGameRulesetMaxTimeoutsInOvertime(this GameRules gameRules) => new() { Value = gameRules.MaxTimeoutsCountOvertime };

    /// <summary>
    /// Builds a new array in the same order as AvailableTimeoutTypes by mapping each entry, so an
    /// empty list gives an empty array. ToArray runs the mapping at once, so a single unmapped
    /// entry makes this call throw.
    /// </summary>
    internal static Rule<TimeoutSubtype[]> ToGameRulesetAvailableTimeoutTypes(this GameRules gameRules) => new()
    {
        Value = gameRules.AvailableTimeoutTypes.Select(s => s.ToGameRulesetTimeoutSubtype()).ToArray()
    };

    /// <summary>
    /// Private helper for the array above. Only Full, Commercial, Officials and Short are accepted;
    /// any other ActionSubtypeDto throws, even if it is valid in other contexts.
    /// </summary>
    static TimeoutSubtype ToGameRulesetTimeoutSubtype(this Basketball.DataContracts.ActionSubtypeDto timeoutSubtype) => timeoutSubtype switch
    {
        Basketball.DataContracts.ActionSubtypeDto.Full       => TimeoutSubtype.Full,
        Basketball.DataContracts.ActionSubtypeDto.Commercial => TimeoutSubtype.Commercial,
        Basketball.DataContracts.ActionSubtypeDto.Officials  => TimeoutSubtype.Officials,
        Basketball.DataContracts.ActionSubtypeDto.Short      => TimeoutSubtype.Short,
        _ => throw new ArgumentOutOfRangeException(nameof(timeoutSubtype), timeoutSubtype, null)
    };

    internal static bool ToGameRulesetIsDeadBallReboundEnabled(this GameRules gameRules) => gameRules.IsDeadBallReboundsRegistrationEnabled;
    internal static bool ToGameRulesetJumpBallStartsOvertimePeriods(this GameRules gameRules) => gameRules.JumpBallStartsOvertimePeriods;
    internal static bool ToGameRulesetRegisterOffensiveReboundForShotClockViolation(this GameRules gameRules) => gameRules.RegisterOffensiveReboundForShotClockViolation;

    internal static Basketball.Rulesets.Models.Games.PossessionHandling ToGameRulesetPossessionHandling(this GameRules gameRules) => gameRules.PossessionHandling switch
    {
        Domain.PossessionHandling.Fiba => Basketball.Rulesets.Models.Games.PossessionHandling.Fiba,
        Domain.PossessionHandling.Meltania => Basketball.Rulesets.Models.Games.PossessionHandling.Meltania,
        Domain.PossessionHandling.None => Basketball.Rulesets.Models.Games.PossessionHandling.None,
        _ => throw new ArgumentOutOfRangeException(nameof(gameRules.PossessionHandling), gameRules.PossessionHandling, null)
    };

    internal static bool ToGameRulesetIsDeadBallAfterJumpBallTeamRebound(this GameRules gameRules) => gameRules.IsDeadBallAfterJumpBallTeamRebound;
    internal static bool ToGameRulesetIsDeadBallReboundAfterShotClockViolation(this GameRules gameRules) => gameRules.IsDeadBallReboundAfterShotClockViolation;
    internal static bool ToGameRulesetIsShootingDirectionEnabled(this GameRules gameRules) => gameRules.IsShootingDirectionEnabled;
    internal static bool ToGameRulesetIsTeamBenchLocationEnabled(this GameRules gameRules) => gameRules.IsTeamBenchLocationEnabled;

}
