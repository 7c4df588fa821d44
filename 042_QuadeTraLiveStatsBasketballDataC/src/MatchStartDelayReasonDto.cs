/*
 * Reasons a match start is delayed, serialized as strings. Several strings match
 * MatchInterruptionReasonDto but with different numbers: Equipment is 4 here and 1 there, so a
 * numeric cast between the two picks the wrong reason.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum MatchStartDelayReasonDto
{
    [EnumMember(Value = "unspecified")] Unspecified,
    [EnumMember(Value = "previousGame")] PreviousGame,
    [EnumMember(Value = "teamLate")] TeamLate,
    [EnumMember(Value = "early")] Early,
    [EnumMember(Value = "equipment")] Equipment,
    [EnumMember(Value = "venue")] Venue,
    [EnumMember(Value = "weather")] Weather,
    [EnumMember(Value = "spectator")] Spectator,
    [EnumMember(Value = "medical")] Medical,
}
