/*
 * Lists the kinds of interruption, each with an explicit number and a lowercase EnumMember string
 * for serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

[DataContract]
public enum InterruptionType
{
    [EnumMember(Value = "equipment")]
    Equipment = 0,
    [EnumMember(Value = "venue")]
    Venue = 1,
    [EnumMember(Value = "weather")]
    Weather = 2,
    [EnumMember(Value = "spectator")]
    Spectator = 3,
    [EnumMember(Value = "medical")]
    Medical = 4
}
