/*
 * Description of one period, holding its number, its length and whether it is overtime, each set
 * once through the constructor and exposed through get-only properties.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl
{
    public class PeriodInfo
    {
        /// <summary>
        /// The DataMember names map the properties to the lower-case keys number, length and
        /// isOvertime, and each one is marked IsRequired.
        /// </summary>
        [DataMember(Name = "number", IsRequired = true)]
        public int Number { get; }

        [DataMember(Name = "length", IsRequired = true)]
        public TimeSpan Length { get; }

        [DataMember(Name = "isOvertime", IsRequired = true)]
        public bool IsOvertime { get; }

        public PeriodInfo(int number, TimeSpan length, bool isOvertime)
        {
            Number = number;
            Length = length;
            IsOvertime = isOvertime;
        }
    }
}
