/*
 * Edit event for substitutions that splits the change into three lists: added, edited and deleted
 * substitution items. The user flag is kept by ActionEditedEventBase. Every list starts empty, and
 * the full constructor replaces the three split lists with the caller's.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class SubstitutionEditedEvent : ActionEditedEventBase
{
    /// <summary>
    /// Marked Obsolete, so the compiler warns wherever this is used. No constructor fills it, and
    /// it stays empty unless it is set directly or filled when the event is deserialized.
    /// </summary>
    [Obsolete("Use other event properties instead. From 2024-09-16")] [DataMember(Name = "substitutionItems")]
    public List<SubstitutionItem> SubstitutionItems { get; set; } = [];

    [DataMember(Name = "addedSubstitutionItems")]
    public List<SubstitutionItem> AddedSubstitutionItems { get; set; } = [];

    [DataMember(Name = "editedSubstitutionItems")]
    public List<SubstitutionItem> EditedSubstitutionItems { get; set; } = [];

    [DataMember(Name = "deletedSubstitutionItems")]
    public List<SubstitutionItem> DeletedSubstitutionItems { get; set; } = [];

    public SubstitutionEditedEvent()
    {
    }

    /// <summary>
    /// The Obsolete list is not a parameter here, so an event built this way always carries it
    /// empty. Each list argument is stored as passed, and isUserFlagged goes to the base
    /// constructor.
    /// </summary>
    public SubstitutionEditedEvent(List<SubstitutionItem> addedSubstitutionItems,
        List<SubstitutionItem> editedSubstitutionItems, List<SubstitutionItem> deletedSubstitutionItems,
        bool isUserFlagged) :
        base(isUserFlagged)
    {
        AddedSubstitutionItems = addedSubstitutionItems;
        EditedSubstitutionItems = editedSubstitutionItems;
        DeletedSubstitutionItems = deletedSubstitutionItems;
    }
}
