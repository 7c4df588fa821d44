/*
 * Maps how timeouts are counted to upper-case strings. Unspecified is first and is therefore the
 * default when nothing is set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum TimeoutCountingStyle
{
    [EnumMember(Value = "")]
    Unspecified,

    [EnumMember(Value = "HALF")]
    Half,
    [EnumMember(Value = "PERIOD")]
    Period,
    [EnumMember(Value = "UNLIMITED")]
    Unlimited
}
