/*
 * Describes one period: its number, its length and whether it is overtime. All three are set once,
 * in the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl
{
    public class PeriodInfo
    {
        /// <summary>
        /// DataMember gives each property a camelCase serialized name and marks it as required.
        /// </summary>
        [DataMember(IsRequired = true, Name = "number")]
        public int Number { get; }

        [DataMember(IsRequired = true, Name = "length")]
        public TimeSpan Length { get; }

        [DataMember(IsRequired = true, Name = "isOvertime")]
        public bool IsOvertime { get; }

        public PeriodInfo(int number, TimeSpan length, bool isOvertime)
        {
            Number = number;
            Length = length;
            IsOvertime = isOvertime;
        }
    }
}
