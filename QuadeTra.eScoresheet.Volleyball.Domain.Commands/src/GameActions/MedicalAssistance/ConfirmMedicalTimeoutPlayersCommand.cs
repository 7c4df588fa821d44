/*
 * Serializable command confirming the players chosen for a medical timeout, addressed by the
 * medical assistance id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class ConfirmMedicalTimeoutPlayersCommand : VolleyballCommand
{
    [DataMember(Name = "medicalAssistanceId")]
    public Guid MedicalAssistanceId { get; set; }
}
