/*
 * Cancel-and-delete event for medical assistance that adds a list of substitution items. The
 * ActionType is passed through to the GameActionCancelledAndDeletedEvent constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class MedicalAssistanceCancelledAndDeletedEvent : GameActionCancelledAndDeletedEvent
{
    /// <summary>
    /// Starts as an empty list, so the constructors without a list leave it non-null.
    /// </summary>
    [DataMember(Name = "substitutions")]
    public List<SubstitutionItem> Substitutions { get; set; } = new List<SubstitutionItem>();

    public MedicalAssistanceCancelledAndDeletedEvent()
    {
    }

    public MedicalAssistanceCancelledAndDeletedEvent(ActionType actionType) : base(actionType)
    {
    }

    public MedicalAssistanceCancelledAndDeletedEvent(
        List<SubstitutionItem> substitutions,
        ActionType actionType) : base(actionType)
    {
        // Stores the caller's list itself, not a copy, so later changes to that list show here.
        Substitutions = substitutions;
    }
}
