/*
 * Marks a score as correct (0) or incorrect (1), with lowercase serialized strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

[DataContract]
public enum ScoreReliabilityType
{
    [EnumMember(Value = "correct")]
    Correct = 0,
    [EnumMember(Value = "incorrect")]
    Incorrect = 1
}
