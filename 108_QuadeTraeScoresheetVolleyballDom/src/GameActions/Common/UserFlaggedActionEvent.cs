/*
 * Event carrying a single boolean user-flag value for an action, stored exactly as passed to the
 * constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public class UserFlaggedActionEvent : VolleyballEvent
{
    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    public UserFlaggedActionEvent()
    {
    }

    public UserFlaggedActionEvent(bool isUserFlagged)
    {
        IsUserFlagged = isUserFlagged;
    }
}
