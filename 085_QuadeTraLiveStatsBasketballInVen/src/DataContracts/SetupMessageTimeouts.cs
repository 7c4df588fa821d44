/*
 * Holds the timeout settings: a TimeoutsStyle plus counts for each of four periods, each half and
 * extra time, all serialized under camel-case names. Clone returns a MemberwiseClone copy.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(TimeoutsStyle))]
    public class SetupMessageTimeouts
    {
        [DataMember(Name = "timeoutsStyle")]
        public TimeoutsStyle TimeoutsStyle { get; set; }

        [DataMember(Name = "timeoutsPeriod1")]
        public int TimeoutsPeriod1 { get; set; }

        [DataMember(Name = "timeoutsPeriod2")]
        public int TimeoutsPeriod2 { get; set; }

        [DataMember(Name = "timeoutsPeriod3")]
        public int TimeoutsPeriod3 { get; set; }

        [DataMember(Name = "timeoutsPeriod4")]
        public int TimeoutsPeriod4 { get; set; }

        [DataMember(Name = "timeoutsHalf1")]
        public int TimeoutsHalf1 { get; set; }

        [DataMember(Name = "timeoutsHalf2")]
        public int TimeoutsHalf2 { get; set; }

        [DataMember(Name = "timeoutsExtraTime")]
        public int TimeoutsExtraTime { get; set; }

        public SetupMessageTimeouts()
        {
            // Only TimeoutsStyle is set explicitly; every count keeps the int default and reads 0
            // until assigned.
            TimeoutsStyle = TimeoutsStyle.Unspecified;
        }

        public SetupMessageTimeouts Clone()
        {
            return (SetupMessageTimeouts) MemberwiseClone();
        }
    }
}
