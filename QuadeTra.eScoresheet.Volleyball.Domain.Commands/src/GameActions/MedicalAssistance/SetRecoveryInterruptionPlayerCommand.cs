/*
 * Serializable command choosing the player of a recovery interruption as a team player value,
 * under the medical assistance id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class SetRecoveryInterruptionPlayerCommand : VolleyballCommand
{
    [DataMember(Name = "medicalAssistanceId")]
    public Guid MedicalAssistanceId { get; set; }

    [DataMember(Name = "player")]
    public TeamPlayer Player { get; set; }
}
