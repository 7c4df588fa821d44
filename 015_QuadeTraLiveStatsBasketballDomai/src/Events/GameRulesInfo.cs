/*
 * Immutable rule set for a fixture: the period count and lengths, break and shot clock lengths,
 * foul limits, timeout limits per period, per half and for overtime, the allowed timeout types,
 * and flags for dead ball registration, jump balls in overtime and rebounds after shot clock
 * violations. The constructor copies each argument into a get-only property without range checks;
 * only the timeout types get a fallback value. Parameter order differs from property order, so
 * arguments must be matched against the parameter list.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameRulesInfo
    {
        public int NumberOfPeriods { get; }
        public TimeSpan PeriodLength { get; }
        public TimeSpan OverTimePeriodLength { get; }
        public int NumberOfAllowedPersonalFouls { get; }
        public int NumberOfTeamFoulsBeforeOneAndOne { get; }
        public int NumberOfTeamFoulsBeforeBonus { get; }
        public TimeSpan BreakPeriodLength { get; }
        public TimeSpan BreakHalfLength { get; }
        public TimeSpan ShotClockLength { get; }
        public int NumberOfAllowedTechnicalFouls { get; }
        /// <summary>
        /// Kept as text; nothing here parses or evaluates it.
        /// </summary>
        public string EfficiencyFormula { get; }
        public TimeoutCountingStyle TimeoutCountingStyle { get; }
        /// <summary>
        /// Limits per period, per half and for overtime are all stored; none is derived from
        /// another.
        /// </summary>
        public int MaxTimeoutsCountPeriod1 { get; }
        public int MaxTimeoutsCountPeriod2 { get; }
        public int MaxTimeoutsCountPeriod3 { get; }
        public int MaxTimeoutsCountPeriod4 { get; }
        public int MaxTimeoutsCountHalf1 { get; }
        public int MaxTimeoutsCountHalf2 { get; }
        public int MaxTimeoutsCountOvertime { get; }
        /// <summary>
        /// Built from the constructor argument, or from the default types when that argument is
        /// null.
        /// </summary>
        public ReadOnlySet<ActionSubtype> AvailableTimeoutTypes { get; }
        public bool IsDeadBallRegistrationEnabled { get; }
        public bool JumpBallStartsOvertimePeriods { get; }
        public bool RegisterReboundForShotClockViolation { get; }

        /// <summary>
        /// Break and shot clock lengths come straight after the period lengths here, before the
        /// foul counts, unlike in the property list.
        /// </summary>
        public GameRulesInfo(
            int numberOfPeriods,
            TimeSpan periodLength,
            TimeSpan overTimePeriodLength,
            TimeSpan breakPeriodLength,
            TimeSpan breakHalfLength,
            TimeSpan shotClockLength,
            int numberOfAllowedPersonalFouls,
            int numberOfTeamFoulsBeforeOneAndOne,
            int numberOfTeamFoulsBeforeBonus,
            int numberOfAllowedTechnicalFouls,
            string efficiencyFormula,
            TimeoutCountingStyle timeoutCountingStyle,
            int maxTimeoutsCountPeriod1,
            int maxTimeoutsCountPeriod2,
            int maxTimeoutsCountPeriod3,
            int maxTimeoutsCountPeriod4,
            int maxTimeoutsCountHalf1,
            int maxTimeoutsCountHalf2,
            int maxTimeoutsCountOvertime,
            System.Collections.Generic.IEnumerable<ActionSubtype> availableTimeoutTypes,
            bool isDeadBallRegistrationEnabled,
            bool jumpBallStartsOvertimePeriods,
            bool registerReboundForShotClockViolation)
        {
            NumberOfPeriods = numberOfPeriods;
            PeriodLength = periodLength;
            OverTimePeriodLength = overTimePeriodLength;
            NumberOfAllowedPersonalFouls = numberOfAllowedPersonalFouls;
            NumberOfTeamFoulsBeforeOneAndOne = numberOfTeamFoulsBeforeOneAndOne;
            NumberOfTeamFoulsBeforeBonus = numberOfTeamFoulsBeforeBonus;
            BreakPeriodLength = breakPeriodLength;
            BreakHalfLength = breakHalfLength;
            ShotClockLength = shotClockLength;
            NumberOfAllowedTechnicalFouls = numberOfAllowedTechnicalFouls;
            EfficiencyFormula = efficiencyFormula;
            TimeoutCountingStyle = timeoutCountingStyle;
            MaxTimeoutsCountPeriod1 = maxTimeoutsCountPeriod1;
            MaxTimeoutsCountPeriod2 = maxTimeoutsCountPeriod2;
            MaxTimeoutsCountPeriod3 = maxTimeoutsCountPeriod3;
            MaxTimeoutsCountPeriod4 = maxTimeoutsCountPeriod4;
            MaxTimeoutsCountHalf1 = maxTimeoutsCountHalf1;
            MaxTimeoutsCountHalf2 = maxTimeoutsCountHalf2;
            MaxTimeoutsCountOvertime = maxTimeoutsCountOvertime;
            // Only null triggers the fallback to GameActions.TimeOut.DefaultAvailableTimeoutTypes;
            // an empty sequence yields an empty set.
            AvailableTimeoutTypes = new ReadOnlySet<ActionSubtype>(availableTimeoutTypes ?? GameActions.TimeOut.DefaultAvailableTimeoutTypes);
            IsDeadBallRegistrationEnabled = isDeadBallRegistrationEnabled;
            JumpBallStartsOvertimePeriods = jumpBallStartsOvertimePeriods;
            RegisterReboundForShotClockViolation = registerReboundForShotClockViolation;
        }
    }
}
