/*
 * Maps how timeouts are allotted, per half, per period or without limit, to feed texts; zero means
 * unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum TimeoutsStyle
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "HALF")]
        Half = 1,
        [EnumMember(Value = "PERIOD")]
        Period = 2,
        [EnumMember(Value = "UNLIMITED")]
        Unlimited = 3
    }
}
