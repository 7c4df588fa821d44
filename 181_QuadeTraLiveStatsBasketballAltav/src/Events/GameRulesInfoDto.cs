/*
 * The rules a game is played under, carried as a data contract: period counts and lengths, foul
 * limits, break and shot clock lengths, timeout caps and the timeout types on offer.
 * Extensions.PeriodLength returns either PeriodLength or OverTimePeriodLength depending on whether
 * the period is overtime, so both must be filled for a game that can reach overtime.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class GameRulesInfoDto
    {
        [DataMember(Name = "numberOfPeriods")]
        public int NumberOfPeriods { get; set; }

        [DataMember(Name = "periodLength")]
        public TimeSpan PeriodLength { get; set; }

        /// <summary>
        /// Extensions.PeriodLength returns this instead of PeriodLength when isOvertime is true; a
        /// value left unset comes back as TimeSpan.Zero.
        /// </summary>
        [DataMember(Name = "overTimePeriodLength")]
        public TimeSpan OverTimePeriodLength { get; set; }

        [DataMember(Name = "numberOfAllowedPersonalFouls")]
        public int NumberOfAllowedPersonalFouls { get; set; }

        [DataMember(Name = "numberOfTeamFoulsBeforeBonus")]
        public int NumberOfTeamFoulsBeforeBonus { get; set; }

        [DataMember(Name = "breakPeriodLength")]
        public TimeSpan BreakPeriodLength { get; set; }

        [DataMember(Name = "breakHalfLength")]
        public TimeSpan BreakHalfLength { get; set; }

        [DataMember(Name = "shotClockLength")]
        public TimeSpan ShotClockLength { get; set; }

        [DataMember(Name = "numberOfAllowedTechnicalFouls")]
        public int NumberOfAllowedTechnicalFouls { get; set; }

        [DataMember(Name = "efficiencyFormula")]
        public string EfficiencyFormula { get; set; }

        /// <summary>
        /// The timeout caps below are plain ints, so a cap missing from the payload deserializes as
        /// 0, with nothing here to tell an absent cap from a cap of zero.
        /// </summary>
        [DataMember(Name = "timeoutCountingStyle")]
        public TimeoutCountingStyleDto TimeoutCountingStyle { get; set; }

        [DataMember(Name = "maxTimeoutsCountPeriod1")]
        public int MaxTimeoutsCountPeriod1 { get; set; }

        [DataMember(Name = "maxTimeoutsCountPeriod2")]
        public int MaxTimeoutsCountPeriod2 { get; set; }

        [DataMember(Name = "maxTimeoutsCountPeriod3")]
        public int MaxTimeoutsCountPeriod3 { get; set; }

        [DataMember(Name = "maxTimeoutsCountPeriod4")]
        public int MaxTimeoutsCountPeriod4 { get; set; }

        [DataMember(Name = "maxTimeoutsCountHalf1")]
        public int MaxTimeoutsCountHalf1 { get; set; }

        [DataMember(Name = "maxTimeoutsCountHalf2")]
        public int MaxTimeoutsCountHalf2 { get; set; }

        [DataMember(Name = "maxTimeoutsCountOvertime")]
        public int MaxTimeoutsCountOvertime { get; set; }

        /// <summary>
        /// This array stays null when the key is absent, so readers should not assume an empty
        /// list.
        /// </summary>
        [DataMember(Name = "availableTimeoutTypes")]
        public ActionSubtypeDto[] AvailableTimeoutTypes { get; set; }
    }
}
