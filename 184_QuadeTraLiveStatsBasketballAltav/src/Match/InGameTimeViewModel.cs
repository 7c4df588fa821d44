/*
 * Holds one point on the game clock for serialization under camelCase names: the period, a
 * millisecond time within it, and the matching UTC wall time. Copy and PeriodTime read Period's
 * number and overtime flag directly, so both need a non-null Period.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class InGameTimeViewModel
    {
        [DataMember(IsRequired = true, Name = "period")]
        public Period Period { get; set; }

        [DataMember(IsRequired = true, Name = "periodTimeInMilliseconds")]
        public int PeriodTimeInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        internal InGameTimeViewModel Copy()
        {
            return new InGameTimeViewModel
            {
                ActualTimeUtc = ActualTimeUtc,
                Period = new Period(Period.Number, Period.IsOvertime),
                PeriodTimeInMilliseconds = PeriodTimeInMilliseconds
            };
        }

        public bool IsPeriodNumber(int number, bool isOvertime = false)
        {
            // A null Period gives false instead of throwing.
            return Period != null && Period.IsNumber(number, isOvertime);
        }

        internal PeriodTime PeriodTime =>
            new PeriodTime(Period.Number, Period.IsOvertime, PeriodTimeInMilliseconds.Milliseconds());
    }
}
