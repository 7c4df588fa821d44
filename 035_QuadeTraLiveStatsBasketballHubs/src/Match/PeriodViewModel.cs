/*
 * Carries one period's number, overtime flag, length and status to clients. It also builds
 * InGameTimeViewModel points within that period, whose clock counts down from the full length to
 * zero.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public class PeriodViewModel
    {
        [DataMember(Name = "number", IsRequired = true)]
        public int Number { get; set; }

        [DataMember(Name = "isOvertime", IsRequired = true)]
        public bool IsOvertime { get; set; }

        [DataMember(Name = "lengthMilliseconds", IsRequired = true)]
        public int LengthInMilliseconds { get; set; }

        [DataMember(Name = "status", IsRequired = true)]
        public PeriodStatus Status { get; set; }

        public PeriodViewModel() { }

        /// <summary>
        /// The cast from TotalMilliseconds to int drops any fractional part; a 10-minute length
        /// becomes 600000.
        /// </summary>
        internal PeriodViewModel(PeriodInfoModel info, PeriodStatus status)
        {
            Number = info.Period.Number;
            LengthInMilliseconds = (int)info.Length.TotalMilliseconds;
            IsOvertime = info.Period.IsOvertime;
            Status = status;
        }

        /// <summary>
        /// Number and overtime flag must both match, so period 1 and overtime 1 are distinct.
        /// </summary>
        internal bool IsPeriodNumber(int number, bool overtime = false) => Number == number && IsOvertime == overtime;
        /// <summary>
        /// Reads both members of the argument, so a null Period throws NullReferenceException.
        /// </summary>
        internal bool IsPeriodNumber(Period periodNumber) => IsPeriodNumber(periodNumber.Number, periodNumber.IsOvertime);

        internal bool IsFirstRegulationPeriod => IsPeriodNumber(1, false);

        /// <summary>
        /// A null gameTime gives a null PeriodTimeInMilliseconds. Otherwise the value is truncated,
        /// so 12.7 ms becomes 12.
        /// </summary>
        internal InGameTimeViewModel GetGameTime(TimeSpan? gameTime) =>
            new InGameTimeViewModel
            {
                Period = new Period(Number, IsOvertime),
                PeriodTimeInMilliseconds = (int?)gameTime?.TotalMilliseconds,
            };

        /// <summary>
        /// The period time is zero, unlike GetStartTime, which sets the full length. This is
        /// consistent with the clock counting down from LengthInMilliseconds.
        /// </summary>
        internal InGameTimeViewModel GetEndTime() =>
            new InGameTimeViewModel
            {
                Period = new Period(Number, IsOvertime),
                PeriodTimeInMilliseconds = 0,
            };

        /// <summary>
        /// Sets the clock to the full length, the value a countdown starts from.
        /// </summary>
        internal InGameTimeViewModel GetStartTime() =>
            new InGameTimeViewModel
            {
                Period = new Period(Number, IsOvertime),
                PeriodTimeInMilliseconds = LengthInMilliseconds,
            };
    }
}
