/*
 * How timeouts are allotted, with uppercase wire Values. Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum TimeoutsStyle
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "HALF")]
        Half,
        [EnumMember(Value = "PERIOD")]
        Period,
        [EnumMember(Value = "UNLIMITED")]
        Unlimited,
    }
}
