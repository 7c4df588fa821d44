/*
 * Lists shirt sets with upper-case wire strings. Unknown is the value 0 and the default, followed
 * by Home and Away.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public enum ShirtSet
{
    [EnumMember(Value = "UNKNOWN")]
    Unknown,

    [EnumMember(Value = "HOME")]
    Home,

    [EnumMember(Value = "AWAY")]
    Away,
}
