/*
 * Workflow-step event recording whether a penalty was saved; the full constructor passes fixture,
 * time and action id to the base, then sets the flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltySaveAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltySaveAssignedEvent()
    {
    }

    public PenaltySaveAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, bool wasSaved)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        WasSaved = wasSaved;
    }

    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }
}
