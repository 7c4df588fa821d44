/*
 * Two kinds of medical assistance, serialized as the camel-case strings given in EnumMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
[DataContract]
public enum MedicalAssistanceType
{
    [EnumMember(Value = "medicalTimeout")] MedicalTimeout,
    
    [EnumMember(Value = "recoveryInterruption")] RecoveryInterruption,
}
