/*
 * Serializable command setting the type of an existing medical assistance entry; the type is
 * non-nullable here, though AddMedicalAssistanceCommand may omit it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class SetMedicalAssistanceTypeCommand : VolleyballCommand
{
    [DataMember(Name = "medicalAssistanceId")]
    public Guid MedicalAssistanceId { get; set; }

    [DataMember(Name = "medicalAssistanceType")]
    public MedicalAssistanceType MedicalAssistanceType { get; set; }
}
