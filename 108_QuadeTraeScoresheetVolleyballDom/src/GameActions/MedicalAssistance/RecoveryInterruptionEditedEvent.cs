/*
 * Edit event that replaces a recovery interruption with the given container. The user flag goes to
 * the ActionEditedEventBase constructor, while the container is stored here.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class RecoveryInterruptionEditedEvent : ActionEditedEventBase
{
    /// <summary>
    /// The null! initializer only silences nullable warnings; the value stays null after the empty
    /// constructor.
    /// </summary>
    [DataMember(Name = "recoveryInterruption")]
    public RecoveryInterruptionContainer RecoveryInterruption { get; set; } = null!;

    public RecoveryInterruptionEditedEvent()
    {
    }

    public RecoveryInterruptionEditedEvent(RecoveryInterruptionContainer recoveryInterruption, bool isUserFlagged)
        : base(isUserFlagged)
    {
        RecoveryInterruption = recoveryInterruption;
    }
}
