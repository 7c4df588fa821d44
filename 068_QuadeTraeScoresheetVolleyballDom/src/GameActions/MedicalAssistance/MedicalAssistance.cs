/*
 * Enums for medical assistance: its type, the reason for a recovery interruption, and whether play
 * resumes or the team forfeits afterward. Each member has an explicit number and a camelCase
 * EnumMember string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

[DataContract]
public enum MedicalAssistanceType
{
    [EnumMember(Value = "medicalTimeout")]
    MedicalTimeout = 0,
    [EnumMember(Value = "recoveryInterruption")]
    RecoveryInterruption = 1
}

[DataContract]
public enum RecoveryInterruptionReason
{
    [EnumMember(Value = "toiletBreak")]
    ToiletBreak = 0,
    [EnumMember(Value = "illness")]
    Illness = 1,
    [EnumMember(Value = "traumaticInjury")]
    TraumaticInjury = 2
}

/// <summary>
/// Resume is 0, so a default value means play continues.
/// </summary>
[DataContract]
public enum RecoveryInterruptionOutcome
{
    [EnumMember(Value = "resume")]
    Resume = 0,
    [EnumMember(Value = "forfeit")]
    Forfeit = 1
}
