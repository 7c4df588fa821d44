/*
 * Workflow-step event recording whether a shootout attempt was saved; the full constructor passes
 * fixture, time and action id to the base, then stores the flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutSaveAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutSaveAssignedEvent()
    {
    }

    public PenaltyShootoutSaveAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, bool wasSaved)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        WasSaved = wasSaved;
    }

    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }
}
