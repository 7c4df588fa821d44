/*
 * Ruleset trigger kinds for timeouts: a point value reached, or a sum of points reached.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout;

[DataContract]
public enum TimeoutFrequencyType
{
    [EnumMember(Value = "onPointReached")]
    OnPointReached,
    
    [EnumMember(Value = "onPointSumReached")]
    OnPointSumReached,
}
