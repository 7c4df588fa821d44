/*
 * Converts the fields of a GameRulesInfoDto into ruleset model values. Numeric limits are wrapped
 * in Rule<int>, and the timeout style and timeout types go into Rule wrappers. Possession handling
 * is returned as a bare enum, and flags as plain booleans. Each method reads only its own field
 * and shares no state with the others. TimeSpan fields become whole seconds by casting
 * TotalSeconds to int. Enum mappings throw ArgumentOutOfRangeException for any value not listed,
 * so a new DTO enum member needs a new switch arm here.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using Games = QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions
{
    public static class GameRulesExtensions
    {
        public static Rule<int> ToGameRulesetNumberOfPeriods(this GameRulesInfoDto gameRules) => new() { Value = gameRules.NumberOfPeriods };

        /// <summary>
        /// The double-to-int cast truncates toward zero. A 10-minute-0.9-second period gives
        /// TotalSeconds 600.9, which becomes 600. A value of -1.5 becomes -1. A span beyond int
        /// range gives an unspecified result in an unchecked context.
        /// </summary>
        public static Rule<int> ToGameRulesetPeriodLengthInSeconds(this GameRulesInfoDto gameRules) => new() { Value = (int)gameRules.PeriodLength.TotalSeconds };

        public static Rule<int> ToGameRulesetOverTimePeriodLengthInSeconds(this GameRulesInfoDto gameRules) => new() { Value = (int)gameRules.OverTimePeriodLength.TotalSeconds };

        public static Rule<int> ToGameRulesetShotClockLengthInSeconds(this GameRulesInfoDto gameRules) => new() { Value = (int)gameRules.ShotClockLength.TotalSeconds };

        public static Rule<int> ToGameRulesetBreakPeriodLengthInSeconds(this GameRulesInfoDto gameRules) => new() { Value = (int)gameRules.BreakPeriodLength.TotalSeconds };

        public static Rule<int> ToGameRulesetBreakHalfLengthInSeconds(this GameRulesInfoDto gameRules) => new() { Value = (int)gameRules.BreakHalfLength.TotalSeconds };

        /// <summary>
        /// Reads NumberOfAllowedPersonalFouls. Like the other int rules, it copies the value
        /// without range checks, so zero or negative counts pass through.
        /// </summary>
        public static Rule<int> ToGameRulesetFoulsPerPlayerPerGame(this GameRulesInfoDto gameRules) => new() { Value = gameRules.NumberOfAllowedPersonalFouls };

        public static Rule<int> ToGameRulesetNumberOfTeamFoulsBeforeOneAndOne(this GameRulesInfoDto gameRules) => new() { Value = gameRules.NumberOfTeamFoulsBeforeOneAndOne };

        public static Rule<int> ToGameRulesetFoulsPerTeamBeforeBonus(this GameRulesInfoDto gameRules) => new() { Value = gameRules.NumberOfTeamFoulsBeforeBonus };

        public static Rule<int> ToGameRulesetFoulsTechnical(this GameRulesInfoDto gameRules) => new() { Value = gameRules.NumberOfAllowedTechnicalFouls };

        /// <summary>
        /// Only Half, Period and Unlimited map; anything else throws. The exception's parameter
        /// name is "TimeoutCountingStyle", because nameof yields just the last identifier of the
        /// member access.
        /// </summary>
        public static Rule<TimeoutCountingStyle> ToGameRulesetTimeoutCountingStyle(this GameRulesInfoDto gameRules) => new()
        {
            Value = gameRules.TimeoutCountingStyle switch
            {
                TimeoutCountingStyleDto.Half => TimeoutCountingStyle.Half,
                TimeoutCountingStyleDto.Period => TimeoutCountingStyle.Period,
                TimeoutCountingStyleDto.Unlimited => TimeoutCountingStyle.Unlimited,
                _ => throw new ArgumentOutOfRangeException(nameof(gameRules.TimeoutCountingStyle), gameRules.TimeoutCountingStyle, null)
            }
        };

        /// <summary>
        /// Period, half and overtime limits are each copied from their own DTO field. None is
        /// derived from another or from TimeoutCountingStyle.
        /// </summary>
        public static Rule<int> ToGameRulesetMaxTimeoutsInPeriod1(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod1 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInPeriod2(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod2 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInPeriod3(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod3 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInPeriod4(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountPeriod4 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInHalf1(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountHalf1 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInHalf2(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountHalf2 };

        public static Rule<int> ToGameRulesetMaxTimeoutsInOvertime(this GameRulesInfoDto gameRules) => new() { Value = gameRules.MaxTimeoutsCountOvertime };

        /// <summary>
        /// Order and duplicates are kept, and an empty source gives an empty array. The mapping
        /// runs during ToArray, so one unmapped subtype throws there and no partial array is
        /// returned. A null AvailableTimeoutTypes makes Select throw ArgumentNullException.
        /// </summary>
        public static Rule<TimeoutSubtype[]> ToGameRulesetAvailableTimeoutTypes(this GameRulesInfoDto gameRules) => new() { Value = gameRules.AvailableTimeoutTypes.Select(s => s.ToGameRulesetTimeoutSubtype()).ToArray() };

        /// <summary>
        /// Only Full, Short, Officials and Commercial are accepted. Any other ActionSubtypeDto,
        /// even one that is valid elsewhere, throws.
        /// </summary>
        public static TimeoutSubtype ToGameRulesetTimeoutSubtype(this ActionSubtypeDto timeoutSubtype) => timeoutSubtype switch
        {
            ActionSubtypeDto.Full => TimeoutSubtype.Full,
            ActionSubtypeDto.Short => TimeoutSubtype.Short,
            ActionSubtypeDto.Officials => TimeoutSubtype.Officials,
            ActionSubtypeDto.Commercial => TimeoutSubtype.Commercial,
            _ => throw new ArgumentOutOfRangeException(nameof(timeoutSubtype), timeoutSubtype, null)
        };

        /// <summary>
        /// Returns the DTO's IsDeadBallRegistrationEnabled flag directly, without a Rule wrapper,
        /// as the other boolean converters also do.
        /// </summary>
        public static bool ToGameRulesetIsDeadBallReboundEnabled(this GameRulesInfoDto gameRules) => gameRules.IsDeadBallRegistrationEnabled;

        public static bool ToGameRulesetJumpBallStartsOvertimePeriods(this GameRulesInfoDto gameRules) => gameRules.JumpBallStartsOvertimePeriods;

        /// <summary>
        /// Reads RegisterReboundForShotClockViolation as it stands. No offensive-team condition is
        /// applied here.
        /// </summary>
        public static bool ToGameRulesetRegisterOffensiveReboundForShotClockViolation(this GameRulesInfoDto gameRules) => gameRules.RegisterReboundForShotClockViolation;

        /// <summary>
        /// The Games alias points the result at the Games namespace's PossessionHandling enum.
        /// Fiba, Meltania and None map one to one, and any other value throws.
        /// </summary>
        public static Games.PossessionHandling ToGameRulesetPossessionHandling(this GameRulesInfoDto gameRules) => gameRules.PossessionHandling switch
        {
            PossessionHandlingDto.Fiba => Games.PossessionHandling.Fiba,
            PossessionHandlingDto.Meltania => Games.PossessionHandling.Meltania,
            PossessionHandlingDto.None => Games.PossessionHandling.None,
            _ => throw new ArgumentOutOfRangeException(nameof(gameRules.PossessionHandling), gameRules.PossessionHandling, null)
        };

        /// <summary>
        /// This and the remaining converters copy one boolean each with no transformation. Changing
        /// the DTO field names means changing only these bodies.
        /// </summary>
        public static bool ToGameRulesetIsDeadBallAfterJumpBallTeamRebound(this GameRulesInfoDto gameRules) => gameRules.IsDeadBallAfterJumpBallTeamRebound;

        public static bool ToGameRulesetIsDeadBallReboundAfterShotClockViolation(this GameRulesInfoDto gameRules) => gameRules.IsDeadBallReboundAfterShotClockViolation;

        public static bool ToGameRulesetIsShootingDirectionEnabled(this GameRulesInfoDto gameRules) => gameRules.IsShootingDirectionEnabled;

        public static bool ToGameRulesetIsTeamBenchLocationEnabled(this GameRulesInfoDto gameRules) => gameRules.IsTeamBenchLocationEnabled;
    }
}
