/*
 * Event marking an action as disabled, carrying the Guid of the action that caused it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public sealed class ActionDisabledEvent : VolleyballEvent
{
    [DataMember(Name = "causedByActionId")]
    public Guid CausedByActionId { get; set; }

    public ActionDisabledEvent()
    {
    }

    public ActionDisabledEvent(Guid causedByActionId)
    {
        CausedByActionId = causedByActionId;
    }
}
