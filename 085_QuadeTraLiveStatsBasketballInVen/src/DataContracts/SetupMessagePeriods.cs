/*
 * Holds the period configuration as plain integers: the number and length of regular and
 * extra-time periods and two break values. Because every member is an int, the MemberwiseClone in
 * Clone already yields a fully independent copy.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class SetupMessagePeriods
    {
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "length")]
        public int Length { get; set; }

        [DataMember(Name = "extraTime")]
        public int ExtraTime { get; set; }

        [DataMember(Name = "extraTimeLength")]
        public int ExtraTimeLength { get; set; }

        [DataMember(Name = "breakPeriod")]
        public int BreakPeriod { get; set; }

        [DataMember(Name = "breakHalfTime")]
        public int BreakHalfTime { get; set; }

        public SetupMessagePeriods Clone()
        {
            return (SetupMessagePeriods) MemberwiseClone();
        }
    }
}
