/*
 * Causes given for a recovery interruption, each written and read as its camel-case EnumMember
 * string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum RecoveryInterruptionReason
{
    [EnumMember(Value = "toiletBreak")] ToiletBreak,
    
    [EnumMember(Value = "illness")] Illness,
    
    [EnumMember(Value = "traumaticInjury")] TraumaticInjury,
}
