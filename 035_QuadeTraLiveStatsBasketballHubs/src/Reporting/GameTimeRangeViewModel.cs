/*
 * Describes a span of game time from a start point to an end point, each given as a period number,
 * an overtime flag and an optional time within the period.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
    [DataContract]
    public class GameTimeRangeViewModel
    {
        [DataMember(IsRequired = true, Name = "startPeriodNumber")]
        public int StartPeriodNumber { get; set; }

        [DataMember(IsRequired = true, Name = "isStartPeriodOvertime")]
        public bool IsStartPeriodOvertime { get; set; }

        /// <summary>
        /// Optional; when omitted it deserializes as null, while the period number and overtime
        /// flag must be present.
        /// </summary>
        [DataMember(IsRequired = false, Name = "startPeriodTimeInMilliseconds")]
        public int? StartPeriodTimeInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "endPeriodNumber")]
        public int EndPeriodNumber { get; set; }

        [DataMember(IsRequired = true, Name = "isEndPeriodOvertime")]
        public bool IsEndPeriodOvertime { get; set; }

        [DataMember(IsRequired = false, Name = "endPeriodTimeInMilliseconds")]
        public int? EndPeriodTimeInMilliseconds { get; set; }
    }
}
