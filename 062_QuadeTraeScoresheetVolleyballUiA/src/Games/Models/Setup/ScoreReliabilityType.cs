/*
 * Whether the recorded score is marked correct or incorrect; passed to
 * NotifyScoreReliabilityChanged.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum ScoreReliabilityType
{
    [EnumMember(Value = "correct")] Correct,
    
    [EnumMember(Value = "incorrect")] Incorrect,
}
