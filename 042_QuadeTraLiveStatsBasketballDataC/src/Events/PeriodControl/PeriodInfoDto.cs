/*
 * Describes one period by number, length and overtime flag; none of these members is required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodInfoDto
    {
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "length")]
        public TimeSpan Length { get; set; }

        [DataMember(Name = "isOvertime")]
        public bool IsOvertime { get; set; }

        /// <summary>
        /// Leaves Number at 0, Length at TimeSpan.Zero and IsOvertime false.
        /// </summary>
        public PeriodInfoDto()
        {
        }

        /// <summary>
        /// For example, (2, TimeSpan.FromMinutes(10), false) yields Number 2, Length 00:10:00 and
        /// IsOvertime false; values are stored unchecked.
        /// </summary>
        public PeriodInfoDto(int number, TimeSpan length, bool isOvertime)
        {
            Number = number;
            Length = length;
            IsOvertime = isOvertime;
        }
    }
}
