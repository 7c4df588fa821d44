/*
 * Records that a point was reversed because of another action, whose id is kept as a required,
 * non-nullable Guid.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;

[DataContract]
public sealed class PointReversedByActionEvent : VolleyballEvent
{
    [DataMember(Name = "causedByActionId")]
    public Guid CausedByActionId { get; set; }

    public PointReversedByActionEvent()
    {
    }

    public PointReversedByActionEvent(Guid causedByActionId)
    {
        CausedByActionId = causedByActionId;
    }
}
