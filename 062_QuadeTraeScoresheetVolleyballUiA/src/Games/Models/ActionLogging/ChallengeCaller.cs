/*
 * Who called a challenge, serialized as camelCase strings with fixed numbers 0 to 2.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum ChallengeCaller
{
    [EnumMember(Value = "teamOne")]
    TeamOne = 0,
    
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 1,
    
    [EnumMember(Value = "referee")]
    Referee = 2
}
