/*
 * Levels of sanction, serialized by EnumMember strings; member order gives them the underlying
 * values 0 to 3.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum SanctionOutcome
{
    [EnumMember(Value = "warning")] Warning,
    
    [EnumMember(Value = "penalty")] Penalty,
    
    [EnumMember(Value = "expulsion")] Expulsion,
    
    [EnumMember(Value = "disqualification")] Disqualification,
}
