/*
 * Serializable command setting the outcome of a recovery interruption, addressed by the medical
 * assistance id rather than by an id of its own.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class SetRecoveryInterruptionOutcomeCommand : VolleyballCommand
{
    [DataMember(Name = "medicalAssistanceId")]
    public Guid MedicalAssistanceId { get; set; }

    [DataMember(Name = "outcome")]
    public RecoveryInterruptionOutcome Outcome { get; set; }
}
