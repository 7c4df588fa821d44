/*
 * Carries a fixture's game rules inside an event: period and break lengths, shot clock length,
 * foul limits, efficiency formula, timeout counting style, timeout limits per period, half and
 * overtime, and the allowed timeout types. GameRulesInfo is the transport form that DtoExtensions
 * converts to and from the domain GameRules, and GameRulesUpdatedEvent wraps one instance for a
 * fixture.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameRulesInfo
    {
        public int NumberOfPeriods { get; }

        public TimeSpan PeriodLength { get; }

        public TimeSpan OverTimePeriodLength { get; }

        public int NumberOfAllowedPersonalFouls { get; }

        public int NumberOfTeamFoulsBeforeBonus { get; }

        public TimeSpan BreakPeriodLength { get; }

        public TimeSpan BreakHalfLength { get; }

        public TimeSpan ShotClockLength { get; }

        public int NumberOfAllowedTechnicalFouls { get; }

        /// <summary>
        /// Kept as an opaque string; nothing here parses it.
        /// </summary>
        public string EfficiencyFormula { get; }

        public TimeoutCountingStyle TimeoutCountingStyle { get; }

        public int MaxTimeoutsCountPeriod1 { get; }

        public int MaxTimeoutsCountPeriod2 { get; }

        public int MaxTimeoutsCountPeriod3 { get; }

        public int MaxTimeoutsCountPeriod4 { get; }

        public int MaxTimeoutsCountHalf1 { get; }

        public int MaxTimeoutsCountHalf2 { get; }

        public int MaxTimeoutsCountOvertime { get; }
        
        public ReadOnlySet<ActionSubtype> AvailableTimeoutTypes { get; }

        /// <summary>
        /// Arguments are positional and their order differs from the property order: the break
        /// lengths and shot clock length come right after the overtime length, and personal, team
        /// and technical foul counts precede the formula. Values are stored without checks.
        /// </summary>
        public GameRulesInfo(int numberOfPeriods, TimeSpan periodLength, TimeSpan overTimePeriodLength, TimeSpan breakPeriodLength,
            TimeSpan breakHalfLength, TimeSpan shotClockLength, int numberOfAllowedPersonalFouls,
            int numberOfTeamFoulsBeforeBonus, int numberOfAllowedTechnicalFouls, string efficiencyFormula,
            TimeoutCountingStyle timeoutCountingStyle, int maxTimeoutsCountPeriod1, int maxTimeoutsCountPeriod2, 
            int maxTimeoutsCountPeriod3, int maxTimeoutsCountPeriod4, int maxTimeoutsCountHalf1, 
            int maxTimeoutsCountHalf2, int maxTimeoutsCountOvertime, System.Collections.Generic.IEnumerable<ActionSubtype> availableTimeoutTypes)
        {
            NumberOfPeriods = numberOfPeriods;
            PeriodLength = periodLength;
            OverTimePeriodLength = overTimePeriodLength;
            NumberOfAllowedPersonalFouls = numberOfAllowedPersonalFouls;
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
            // A null sequence falls back to TimeOut.DefaultAvailableTimeoutTypes before being
            // wrapped in a ReadOnlySet; every other argument is stored as passed.
            AvailableTimeoutTypes = new ReadOnlySet<ActionSubtype>(availableTimeoutTypes ?? Domain.GameActions.TimeOut.DefaultAvailableTimeoutTypes);
        }
    }

    public class GameRulesUpdatedEvent : Event
    {
        public GameRulesInfo GameRules { get; }

        public GameRulesUpdatedEvent(string fixtureId, DateTime utcEventTime, GameRulesInfo gameRules) : base(fixtureId,
            utcEventTime)
        {
            GameRules = gameRules;
        }
    }
}
