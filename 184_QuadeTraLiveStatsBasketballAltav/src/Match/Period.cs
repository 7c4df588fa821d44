/*
 * Immutable period identifier that pairs a number with an overtime flag, so regulation period 1
 * and overtime period 1 are distinct.
 */
#region Using Directives

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Core;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class Period
    {
        [DataMember(Name = "number", IsRequired = true)]
        public int Number { get; }

        [DataMember(Name = "isOvertime", IsRequired = true)]
        public bool IsOvertime { get; }

        public Period(int number, bool isOvertime)
        {
            Number = number;
            IsOvertime = isOvertime;
        }

        /// <summary>
        /// Builds from a period info record; Guard rejects a null record before any field is read.
        /// </summary>
        internal Period(PeriodInfoDto info)
        {
            Guard.ArgumentNotNull(info, nameof(info));
            Number = info.Number;
            IsOvertime = info.IsOvertime;
        }

        /// <summary>
        /// isOvertime defaults to false, so IsNumber(2) matches only regulation period 2.
        /// </summary>
        public bool IsNumber(int number, bool isOvertime = false)
        {
            return Number == number && IsOvertime == isOvertime;
        }
    }
}
