/*
 * Home or away side, with Away first and so the value 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum TeamAdvantage
{
    [EnumMember(Value = "away")] 
    Away,
    
    [EnumMember(Value = "home")]
    Home,
}
