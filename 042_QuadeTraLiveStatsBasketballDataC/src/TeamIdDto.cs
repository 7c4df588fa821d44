/*
 * Which team, as strings; Unspecified is 0, so Team1 is 1 and Team2 is 2.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum TeamIdDto
{
    [EnumMember(Value = "unspecified")] Unspecified,
    [EnumMember(Value = "team1")] Team1,
    [EnumMember(Value = "team2")] Team2
}
