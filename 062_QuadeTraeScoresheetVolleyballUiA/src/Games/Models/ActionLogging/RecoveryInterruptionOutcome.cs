/*
 * How a recovery interruption ends: play resumes, or the side forfeits.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum RecoveryInterruptionOutcome
{
    [EnumMember(Value = "resume")] Resume,
    
    [EnumMember(Value = "forfeit")] Forfeit,
}
