/*
 * Serializable description of one period: its number, overtime flag, length and status. It is
 * built from a period info record and can produce in-game time markers for the period's start and
 * end.
 */
#region Using Directives

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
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

        public PeriodViewModel()
        {
        }

        /// <summary>
        /// The length is truncated to whole milliseconds stored in an int; a 10-minute period gives
        /// 600000.
        /// </summary>
        internal PeriodViewModel(PeriodInfoDto info, PeriodStatus status)
        {
            Number = info.Number;
            LengthInMilliseconds = (int)info.Length.TotalMilliseconds;
            IsOvertime = info.IsOvertime;
            Status = status;
        }

        internal bool IsPeriodNumber(int number, bool overtime = false)
        {
            return Number == number && IsOvertime == overtime;
        }

        internal bool IsPeriodNumber(Period periodNumber)
        {
            return IsPeriodNumber(periodNumber.Number, periodNumber.IsOvertime);
        }

        /// <summary>
        /// True only for regulation period 1, never for overtime period 1.
        /// </summary>
        internal bool IsFirstRegulationPeriod => IsPeriodNumber(1);

        /// <summary>
        /// The end marker sets only the period and leaves PeriodTimeInMilliseconds unassigned here,
        /// while GetStartTime sets it to the full length, for example 600000 for a 10-minute
        /// period.
        /// </summary>
        internal InGameTimeViewModel GetEndTime()
        {
            return new InGameTimeViewModel
            {
                Period = new Period(Number, IsOvertime)
            };
        }

        internal InGameTimeViewModel GetStartTime()
        {
            return new InGameTimeViewModel
            {
                Period = new Period(Number, IsOvertime),
                PeriodTimeInMilliseconds = LengthInMilliseconds
            };
        }
    }
}
