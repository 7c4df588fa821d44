/*
 * The two teams, with fixed numbers 0 and 1 and camelCase wire values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;

[DataContract]
public enum TeamId
{
    [EnumMember(Value = "teamOne")]
    TeamOne = 0,
    
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 1
}
