/*
 * Records that the reversal of a point was deleted, naming by Guid the action that had caused that
 * reversal.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
[DataContract]
public sealed class PointReverseDeletedEvent : VolleyballEvent
{
    [DataMember(Name = "causedByActionId")]
    public Guid CausedByActionId { get; set; }

    public PointReverseDeletedEvent()
    {
    }

    public PointReverseDeletedEvent(Guid causedByActionId)
    {
        CausedByActionId = causedByActionId;
    }
}
