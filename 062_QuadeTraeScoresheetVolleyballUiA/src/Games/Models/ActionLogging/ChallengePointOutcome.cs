/*
 * How play continues after a challenge. Each option has a fixed number from 0 to 4, and the team
 * values use the same wire strings as TeamId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum ChallengePointOutcome
{
    [EnumMember(Value = "resume")]
    Resume = 0,
    
    [EnumMember(Value = "teamOne")]
    TeamOne = 1,
    
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 2,
    
    [EnumMember(Value = "reverseDecision")]
    ReverseDecision = 3,
    
    [EnumMember(Value = "replayPoint")]
    ReplayPoint = 4
}
