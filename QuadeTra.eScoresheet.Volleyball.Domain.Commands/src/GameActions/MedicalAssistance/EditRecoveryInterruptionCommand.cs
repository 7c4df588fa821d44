/*
 * Serializable command editing a recorded recovery interruption action by id, sending a full
 * recovery interruption container and whether the user flagged the edit.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

[DataContract]
public sealed class EditRecoveryInterruptionCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "recoveryInterruption")]
    public RecoveryInterruptionContainer RecoveryInterruption { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
