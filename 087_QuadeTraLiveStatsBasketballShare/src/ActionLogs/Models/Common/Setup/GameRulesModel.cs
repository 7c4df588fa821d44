/*
 * Serializable set of game rules: period, overtime and break lengths in milliseconds, foul limits,
 * shot clock, efficiency formula, timeout style and limits, and the available timeout types.
 * Derives from ComparableDetails, and only the properties marked Comparable carry a display key
 * for comparison.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Setup
{
    /// <summary>
    /// Every data member is marked IsRequired, so deserialization fails if any rule field is
    /// missing from the payload.
    /// </summary>
    [DataContract]
    public class GameRulesModel : ComparableDetails
    {
        /// <summary>
        /// Tagged with DisplayKey.PeriodCount, so it takes part in comparisons, unlike the foul,
        /// break, shot clock and timeout fields that have no Comparable attribute.
        /// </summary>
        [DataMember(IsRequired = true, Name = "numberOfPeriods")]
        [Comparable(Key = DisplayKey.PeriodCount)]
        public int NumberOfPeriods { get; set; }

        /// <summary>
        /// Stored in milliseconds and displayed through PeriodLengthFormatter. For example, a
        /// ten-minute period is 600000.
        /// </summary>
        [DataMember(IsRequired = true, Name = "periodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.PeriodLength, FormatterType = typeof(PeriodLengthFormatter))]
        public int PeriodLengthInMilliseconds { get; set; }

        /// <summary>
        /// Uses the same millisecond unit and formatter as the regular period length, but has its
        /// own display key.
        /// </summary>
        [DataMember(IsRequired = true, Name = "overTimePeriodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.OvertimePeriodLength, FormatterType = typeof(PeriodLengthFormatter))]
        public int OverTimePeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "foulsPerPlayerPerGame")]
        public int FoulsPerPlayerPerGame { get; set; }

        [DataMember(IsRequired = true, Name = "foulsPerTeamBeforeBonus")]
        public int FoulsPerTeamBeforeBonus { get; set; }

        /// <summary>
        /// Break between periods in milliseconds, kept separate from the half-time break below.
        /// </summary>
        [DataMember(IsRequired = true, Name = "breakPeriodLengthInMilliseconds")]
        public int BreakPeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "breakHalfLengthInMilliseconds")]
        public int BreakHalfLengthInMilliseconds { get; set; }

        /// <summary>
        /// Milliseconds, like the other length fields. For example, a 24-second clock is 24000.
        /// </summary>
        [DataMember(IsRequired = true, Name = "shotClockLengthInMilliseconds")]
        public int ShotClockLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        /// <summary>
        /// Kept as a string; this model does not parse or check it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        /// <summary>
        /// Stored next to both the per-period and per-half timeout limits below, and all of those
        /// limits are required whatever style is set.
        /// </summary>
        [DataMember(IsRequired = true, Name = "timeoutCountingStyle")]
        public TimeoutCountingStyleDto TimeoutCountingStyle { get; set; }

        /// <summary>
        /// Separate limits are held for periods one to four, each half and overtime, so all seven
        /// must be present in the payload.
        /// </summary>
        [DataMember(IsRequired = true, Name = "maxTimeoutsCountPeriod1")]
        public int MaxTimeoutsCountPeriod1 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountPeriod2")]
        public int MaxTimeoutsCountPeriod2 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountPeriod3")]
        public int MaxTimeoutsCountPeriod3 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountPeriod4")]
        public int MaxTimeoutsCountPeriod4 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountHalf1")]
        public int MaxTimeoutsCountHalf1 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountHalf2")]
        public int MaxTimeoutsCountHalf2 { get; set; }

        [DataMember(IsRequired = true, Name = "maxTimeoutsCountOvertime")]
        public int MaxTimeoutsCountOvertime { get; set; }

        /// <summary>
        /// Required list of the timeout subtypes allowed in the game.
        /// </summary>
        [DataMember(IsRequired = true, Name = "availableTimeoutTypes")]
        public List<TimeOutSubtype> AvailableTimeoutTypes { get; set; }

        /// <summary>
        /// Team foul count tied to one-and-one free throws, kept apart from
        /// FoulsPerTeamBeforeBonus.
        /// </summary>
        [DataMember(IsRequired = true, Name = "numberOfTeamFoulsBeforeOneAndOne")]
        public int NumberOfTeamFoulsBeforeOneAndOne { get; set; }
    }
}
