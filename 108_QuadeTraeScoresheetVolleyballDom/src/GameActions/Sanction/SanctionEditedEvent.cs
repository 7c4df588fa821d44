/*
 * Records an edit to a sanction by carrying the full edited sanction container, with the user flag
 * passed to ActionEditedEventBase.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "sanction")]
    public SanctionContainer Sanction { get; set; }

    public SanctionEditedEvent()
    {
    }

    public SanctionEditedEvent(SanctionContainer sanction, bool isUserFlagged) : base(isUserFlagged)
    {
        Sanction = sanction;
    }
}
