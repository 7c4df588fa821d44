/*
 * Insert position in game time, given as a period plus the time within it. The data contract
 * requires both members, though the time may still be null.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System.Runtime.Serialization;

    [DataContract]
    public sealed class InsertTime
    {
        [DataMember(IsRequired = true, Name = "periodTimeInMilliseconds")]
        public int? PeriodTimeInMilliseconds { get; set; }

        [DataMember(IsRequired = true, Name = "period")]
        public Period Period { get; set; }
    }
