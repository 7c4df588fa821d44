/*
 * Period lifecycle states with uppercase wire Values. Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum PeriodStatus
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "PENDING")]
        Pending,
        [EnumMember(Value = "STARTED")]
        Started,
        [EnumMember(Value = "ENDED")]
        Ended,
        [EnumMember(Value = "CONFIRMED")]
        Confirmed
    }
}
