/*
 * Lists player years with camel-case wire strings. NotSpecified is the value 0 and the default,
 * followed by Freshman through Senior in ascending order, valued 1 to 4.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public enum PlayerYear
{
    [EnumMember(Value = "notSpecified")]
    NotSpecified,

    [EnumMember(Value = "freshman")]
    Freshman,

    [EnumMember(Value = "sophomore")]
    Sophomore,

    [EnumMember(Value = "junior")]
    Junior,

    [EnumMember(Value = "senior")]
    Senior,
}
