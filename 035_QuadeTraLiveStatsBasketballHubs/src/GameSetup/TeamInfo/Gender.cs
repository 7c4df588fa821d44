/*
 * Lists the gender values with upper-case wire strings. Unknown comes first, so it is the value 0
 * and the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public enum Gender
{
    [EnumMember(Value = "UNKNOWN")]
    Unknown,

    [EnumMember(Value = "MALE")]
    Male,

    [EnumMember(Value = "FEMALE")]
    Female,
}
