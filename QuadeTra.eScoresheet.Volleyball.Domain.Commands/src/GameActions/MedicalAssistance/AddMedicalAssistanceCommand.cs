/*
 * Serializable command adding a medical assistance entry.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class AddMedicalAssistanceCommand : VolleyballCommand
{
    /// <summary>
    /// Team and type are both nullable here, so either may be left out, while
    /// SetMedicalAssistanceTypeCommand carries a non-nullable type.
    /// </summary>
    [DataMember(Name = "teamId")]
    public TeamId? TeamId { get; set; }

    [DataMember(Name = "medicalAssistanceType")]
    public MedicalAssistanceType? MedicalAssistanceType { get; set; }
}
