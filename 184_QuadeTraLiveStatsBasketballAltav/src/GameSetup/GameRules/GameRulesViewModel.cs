/*
 * Holds the rules that shape a match: period count and lengths, break and shot-clock lengths, foul
 * limits, the efficiency formula, timeout limits and the allowed timeout types. Only the period
 * count, period length and overtime length carry Comparable, so only those three are reported when
 * the setup is compared with the warehouse one; the other rules can differ without showing up.
 * Update converts an incoming rules DTO through its ToViewModel extension and copies every field
 * from the result, changing this instance in place, so anything already holding a reference to it
 * sees the new values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules
{
    /// <summary>
    /// Game rules exchanged with the setup and match screens; durations in whole milliseconds.
    /// </summary>
    [DataContract]
    public class GameRulesViewModel : ComparableDetails
    {
        [DataMember(IsRequired = true, Name = "numberOfPeriods")]
        [Comparable(Key = DisplayKey.PeriodCount)]
        public int NumberOfPeriods { get; set; }

        /// <summary>
        /// Whole milliseconds: a 10-minute period is 600000.
        /// </summary>
        [DataMember(IsRequired = true, Name = "periodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.PeriodLength)]
        public int PeriodLengthInMilliseconds { get; set; }

        /// <summary>
        /// Also milliseconds; compared under its own display key, separately from the regular
        /// period length.
        /// </summary>
        [DataMember(IsRequired = true, Name = "overTimePeriodLengthInMilliseconds")]
        [Comparable(Key = DisplayKey.OvertimePeriodLength)]
        public int OverTimePeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "foulsPerPlayerPerGame")]
        public int FoulsPerPlayerPerGame { get; set; }

        [DataMember(IsRequired = true, Name = "foulsPerTeamBeforeBonus")]
        public int FoulsPerTeamBeforeBonus { get; set; }

        /// <summary>
        /// Not compared, like the other rules from here down, so a differing break length never
        /// appears among setup differences.
        /// </summary>
        [DataMember(IsRequired = true, Name = "breakPeriodLengthInMilliseconds")]
        public int BreakPeriodLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "breakHalfLengthInMilliseconds")]
        public int BreakHalfLengthInMilliseconds { get; set; }

        /// <summary>
        /// Milliseconds as well: a 24-second shot clock is 24000.
        /// </summary>
        [DataMember(IsRequired = true, Name = "shotClockLengthInMilliseconds")]
        public int ShotClockLengthInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(IsRequired = true, Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        /// <summary>
        /// Stored next to both the per-period and per-half limits below, which are kept whatever
        /// this style is.
        /// </summary>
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
        /// Update replaces this list with the converted DTO's list instead of merging into it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "availableTimeoutTypes")]
        public List<TimeOutSubtype> AvailableTimeoutTypes { get; set; }

        /// <summary>Takes every rule the updated-rules event carries.</summary>
        internal void Update(GameRulesInfoDto dto)
        {
            // The DTO is converted once and every field is copied from that temporary object, so
            // the DTO mapping lives only in the extension and is not repeated here.
            var rules = dto.ToViewModel();
            NumberOfPeriods = rules.NumberOfPeriods;
            PeriodLengthInMilliseconds = rules.PeriodLengthInMilliseconds;
            OverTimePeriodLengthInMilliseconds = rules.OverTimePeriodLengthInMilliseconds;
            FoulsPerPlayerPerGame = rules.FoulsPerPlayerPerGame;
            FoulsPerTeamBeforeBonus = rules.FoulsPerTeamBeforeBonus;
            BreakPeriodLengthInMilliseconds = rules.BreakPeriodLengthInMilliseconds;
            BreakHalfLengthInMilliseconds = rules.BreakHalfLengthInMilliseconds;
            ShotClockLengthInMilliseconds = rules.ShotClockLengthInMilliseconds;
            FoulsTechnical = rules.FoulsTechnical;
            EfficiencyFormula = rules.EfficiencyFormula;
            TimeoutCountingStyle = rules.TimeoutCountingStyle;
            MaxTimeoutsCountPeriod1 = rules.MaxTimeoutsCountPeriod1;
            MaxTimeoutsCountPeriod2 = rules.MaxTimeoutsCountPeriod2;
            MaxTimeoutsCountPeriod3 = rules.MaxTimeoutsCountPeriod3;
            MaxTimeoutsCountPeriod4 = rules.MaxTimeoutsCountPeriod4;
            MaxTimeoutsCountHalf1 = rules.MaxTimeoutsCountHalf1;
            MaxTimeoutsCountHalf2 = rules.MaxTimeoutsCountHalf2;
            MaxTimeoutsCountOvertime = rules.MaxTimeoutsCountOvertime;
            // Only the list reference is taken over, so this object and the converted one share
            // the same list.
            AvailableTimeoutTypes = rules.AvailableTimeoutTypes;
        }
    }
}
