/*
 * Records an edit to a protest by carrying the whole edited protest container, with the user flag
 * handed to ActionEditedEventBase.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;

[DataContract]
public class ProtestEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "protest")]
    public ProtestContainer Protest { get; set; }

    public ProtestEditedEvent()
    {
    }

    public ProtestEditedEvent(ProtestContainer protest, bool isUserFlagged) : base(isUserFlagged)
    {
        Protest = protest;
    }
}
