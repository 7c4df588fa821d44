/*
 * Workflow-step event marking a shootout retake with no extra fields; the full constructor only
 * passes fixture, time and action id to the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutRetakenEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutRetakenEvent()
    {
    }

    public PenaltyShootoutRetakenEvent(string fixtureId, DateTime utcEventTime, int gameActionId)
        : base(fixtureId, utcEventTime, gameActionId)
    {
    }
}
