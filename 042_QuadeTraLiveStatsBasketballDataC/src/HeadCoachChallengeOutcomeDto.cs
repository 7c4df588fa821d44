/*
 * Result of a head coach challenge, as strings; Unsuccessful is 0, so an unset outcome reads as
 * unsuccessful.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum HeadCoachChallengeOutcomeDto
{
    [EnumMember(Value = "unsuccessful")] Unsuccessful,
    [EnumMember(Value = "successful")] Successful,
}
