/*
 * Carries a match's game rules to the client as a data contract: period count and lengths, foul
 * limits, break and shot-clock lengths, timeout limits, available timeout types and how many
 * officials and staff of each kind are allowed. Durations travel as whole milliseconds in int
 * properties. The period-related properties also carry Comparable attributes with display keys,
 * and the two length values name a formatter for that comparison. Update refreshes only part of
 * the model from a GameRulesInfoDto and leaves every other property as it was.
 * OfficialsCardinality pairs an official type with its minimum and maximum count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using static QuadeTra.LiveStats.DataContracts.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules
{
    /// <summary>
    /// Only members tagged DataMember are serialized, each under the camelCase name given, and
    /// every member of this class is marked required.
    /// </summary>
    [DataContract]
    public class GameRulesViewModel : ComparableDetails
    {
        [DataMember(IsRequired = true, Name = "numberOfPeriods")]
        [Comparable(Key = DisplayKey.PeriodCount)]
        public int NumberOfPeriods { get; set; }

        /// <summary>
        /// The regular and overtime lengths both name PeriodLengthFormatter, so they are displayed
        /// the same way when compared.
        /// </summary>
        [DataMember(IsRequired = true, Name = "periodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.PeriodLength, FormatterType = typeof(PeriodLengthFormatter))]
        public int PeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "overTimePeriodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.OvertimePeriodLength, FormatterType = typeof(PeriodLengthFormatter))]
        public int OverTimePeriodLengthInMilliseconds { get; set; }

        /// <summary>
        /// The properties from here to the end of the class have no Comparable attribute, unlike
        /// the period properties above.
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulsPerPlayerPerGame")]
        public int FoulsPerPlayerPerGame { get; set; }

        [DataMember(IsRequired = true, Name = "foulsPerTeamBeforeBonus")]
        public int FoulsPerTeamBeforeBonus { get; set; }

        [DataMember(IsRequired = true, Name = "breakPeriodLengthInMilliseconds")]
        public int BreakPeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "breakHalfLengthInMilliseconds")]
        public int BreakHalfLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "shotClockLengthInMilliseconds")]
        public int ShotClockLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(IsRequired = true, Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        [DataMember(IsRequired = true, Name = "timeoutCountingStyle")]
        public TimeoutCountingStyleDto TimeoutCountingStyle { get; set; }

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
        /// Update replaces this with a new list on each call and does not add to the existing one.
        /// </summary>
        [DataMember(IsRequired = true, Name = "availableTimeoutTypes")]
        public List<TimeOutSubtype> AvailableTimeoutTypes { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfTeamFoulsBeforeOneAndOne")]
        public int NumberOfTeamFoulsBeforeOneAndOne { get; set; }

        /// <summary>
        /// Neither cardinality array is set by Update, so whatever they held before a refresh is
        /// kept.
        /// </summary>
        [DataMember(IsRequired = true, Name = "officialCardinalities")]
        public OfficialsCardinality[] OfficialCardinalities { get; set; }

        [DataMember(IsRequired = true, Name = "teamStaffCardinalities")]
        public TeamStaffCardinality[] TeamStaffCardinalities { get; set; }

        /// <summary>
        /// Copies seven values from the DTO: both foul limits, the period count, both period
        /// lengths, the timeout types and the one-and-one threshold. Breaks, shot clock, technical
        /// fouls, efficiency formula, timeout counts and cardinalities are not touched.
        /// </summary>
        internal void Update(GameRulesInfoDto dto)
        {
            FoulsPerPlayerPerGame = dto.NumberOfAllowedPersonalFouls;
            FoulsPerTeamBeforeBonus = dto.NumberOfTeamFoulsBeforeBonus;
            NumberOfPeriods = dto.NumberOfPeriods;
            // TotalMilliseconds is a double, and the int cast drops any fraction. A 5-minute
            // overtime gives 300000.
            OverTimePeriodLengthInMilliseconds = (int) dto.OverTimePeriodLength.TotalMilliseconds;
            PeriodLengthInMilliseconds = (int) dto.PeriodLength.TotalMilliseconds;
            // Each DTO timeout type is mapped to the hub's type by ToHubTimeOutType. A null source
            // list makes Select throw instead of leaving the property empty.
            AvailableTimeoutTypes = dto.AvailableTimeoutTypes.Select(x => x.ToHubTimeOutType()).ToList();
            NumberOfTeamFoulsBeforeOneAndOne = dto.NumberOfTeamFoulsBeforeOneAndOne; 
        }
    }

    /// <summary>
    /// The serialized form of one official type's allowed count range.
    /// </summary>
    [DataContract]
    public class OfficialsCardinality
    {
        /// <summary>
        /// Stores the three values as given and does not check that min is no greater than max.
        /// </summary>
        public OfficialsCardinality(OfficialTypeDto official, int min, int max)
        {
            OfficialType = official;
            Min = min;
            Max = max;
        }

        [DataMember(IsRequired = true, Name = "officialType")]
        public OfficialTypeDto OfficialType { get; set; }

        [DataMember(IsRequired = true, Name = "min")]
        public int Min { get; set; }

        [DataMember(IsRequired = true, Name = "max")]
        public int Max { get; set; }
    }

}
