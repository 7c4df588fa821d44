/*
 * Serializable command setting the player substituted in during a medical timeout, keyed by
 * medical assistance id, using the same player type as injury substitutions.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class SetMedicalTimeoutSubstitutedInPlayerCommand : VolleyballCommand
{
    [DataMember(Name = "medicalAssistanceId")]
    public Guid MedicalAssistanceId { get; set; }

    [DataMember(Name = "substitutionPlayer")]
    public SubstitutionPlayer SubstitutionPlayer { get; set; }
}
