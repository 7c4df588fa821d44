/*
 * Results of a protest, numbered 0 to 2 with camelCase serialized strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

[DataContract]
public enum ProtestOutcome
{
    [EnumMember(Value = "resume")]
    Resume = 0,
    [EnumMember(Value = "replayRally")]
    ReplayRally = 1,
    [EnumMember(Value = "reverseDecision")]
    ReverseDecision = 2
}
