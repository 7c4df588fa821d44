/*
 * Base for events that record an edit to an existing game action; it carries only whether the user
 * flagged the edit.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;

[DataContract]
public class ActionEditedEventBase : VolleyballEvent
{
    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    protected ActionEditedEventBase()
    {
    }

    protected ActionEditedEventBase(bool isUserFlagged)
    {
        IsUserFlagged = isUserFlagged;
    }
}
