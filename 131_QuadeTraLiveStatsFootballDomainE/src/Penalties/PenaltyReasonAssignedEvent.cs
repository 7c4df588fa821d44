/*
 * Workflow-step event setting a penalty's reason; the reason may be null, and the full constructor
 * passes the identifying arguments to the base before storing it.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyReasonAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyReasonAssignedEvent()
    {
    }

    public PenaltyReasonAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, PenaltyReason? reason)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        Reason = reason;
    }

    [DataMember(Name = "reason")]
    public PenaltyReason? Reason { get; set; }
}
