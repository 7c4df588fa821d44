/*
 * Challenge result; Unsuccessful is zero, so a default value reads as unsuccessful.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;

[DataContract]
public enum HeadCoachChallengeOutcome
{
    [EnumMember] Unsuccessful,
    [EnumMember] Successful,
}
