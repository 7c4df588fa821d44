/*
 * Insert event for substitutions. It adds a list of substitution items to the anchor action Guid,
 * set number and user flag held by ActionInsertedEventBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class SubstitutionInsertedEvent : ActionInsertedEventBase
{
    /// <summary>
    /// This has no initialiser, so the list is null after the parameterless constructor. The lists
    /// in the other substitution events start empty.
    /// </summary>
    [DataMember(Name = "substitutionItems")]
    public List<SubstitutionItem> SubstitutionItems { get; set; }

    public SubstitutionInsertedEvent()
    {
    }

    public SubstitutionInsertedEvent(Guid afterActionId, int gamesetNumber, List<SubstitutionItem> substitutionItems,
        bool isUserFlagged) : base(afterActionId, gamesetNumber, isUserFlagged)
    {
        SubstitutionItems = substitutionItems;
    }
}
