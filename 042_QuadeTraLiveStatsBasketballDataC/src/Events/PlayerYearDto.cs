/*
 * A player's school year, serialized as strings; NotSpecified is 0 and so the default, and the
 * other four run in order from Freshman = 1 to Senior = 4.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum PlayerYearDto
{
    [EnumMember(Value = "notSpecified")] NotSpecified,
    [EnumMember(Value = "freshman")] Freshman,
    [EnumMember(Value = "sophomore")] Sophomore,
    [EnumMember(Value = "junior")] Junior,
    [EnumMember(Value = "senior")] Senior
}
