/*
 * Describes a span of game time for reports as a start point and an end point. Each point is a
 * period number, a flag saying whether that period is overtime, and an optional millisecond
 * position inside the period. The period numbers and flags are required when the contract is
 * deserialized; the millisecond positions may be absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    [DataContract]
    public class GameTimeRangeViewModel
    {
        [DataMember(IsRequired = true, Name = "startPeriodNumber")]
        public int StartPeriodNumber { get; set; }

        [DataMember(IsRequired = true, Name = "isStartPeriodOvertime")]
        public bool IsStartPeriodOvertime { get; set; }

        /// <summary>
        /// Nullable and not required, so a client may give only the period and leave the position
        /// inside it unset.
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
