/*
 * Cancel-and-delete event for a substitution action. It adds the affected substitution items to
 * what GameActionCancelledAndDeletedEvent carries. The ActionType is passed on to that base
 * constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class SubstitutionCancelledAndDeletedEvent : GameActionCancelledAndDeletedEvent
{
    /// <summary>
    /// The list starts empty, so the parameterless constructor never leaves it null. The other
    /// constructor replaces it with the caller's list as passed, even a null one.
    /// </summary>
    [DataMember(Name = "substitutionItems")]
    public List<SubstitutionItem> SubstitutionItems { get; set; } = [];

    public SubstitutionCancelledAndDeletedEvent()
    {
    }

    public SubstitutionCancelledAndDeletedEvent(List<SubstitutionItem> substitutionItems, ActionType actionType) :
        base(actionType)
    {
        SubstitutionItems = substitutionItems;
    }
}
