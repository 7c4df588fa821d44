/*
 * Reasons a match is interrupted, serialized as strings. Unspecified is 0 and the default, and
 * PlayUnderReview, at 6, has no counterpart in MatchStartDelayReasonDto.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum MatchInterruptionReasonDto
{
    [EnumMember(Value = "unspecified")] Unspecified,
    [EnumMember(Value = "equipment")] Equipment,
    [EnumMember(Value = "venue")] Venue,
    [EnumMember(Value = "weather")] Weather,
    [EnumMember(Value = "spectator")] Spectator,
    [EnumMember(Value = "medical")] Medical,
    [EnumMember(Value = "playUnderReview")] PlayUnderReview
}
