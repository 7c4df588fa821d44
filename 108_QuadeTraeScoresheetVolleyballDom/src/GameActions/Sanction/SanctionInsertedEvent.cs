/*
 * Records a sanction inserted after an existing action in a given set, carrying the full sanction
 * container; the anchor id, set number and user flag are stored by ActionInsertedEventBase.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionInsertedEvent : ActionInsertedEventBase
{
    [DataMember(Name = "sanction")]
    public SanctionContainer Sanction { get; set; }

    public SanctionInsertedEvent()
    {
    }

    public SanctionInsertedEvent(Guid afterActionId, int gamesetNumber, SanctionContainer sanction, bool isUserFlagged) : base(afterActionId, gamesetNumber, isUserFlagged)
    {
        Sanction = sanction;
    }
}
