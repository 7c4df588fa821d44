/*
 * Kinds of timeout, each exchanged as the camel-case string in its EnumMember attribute rather
 * than as a number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum TimeoutType
{
    [EnumMember(Value = "media")] Media,
    
    [EnumMember(Value = "medical")] Medical,
    
    [EnumMember(Value = "team")] Team,
    
    [EnumMember(Value = "technical")] Technical,

}
