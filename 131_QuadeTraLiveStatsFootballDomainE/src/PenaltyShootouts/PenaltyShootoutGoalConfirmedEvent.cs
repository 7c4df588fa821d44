/*
 * Workflow-step event confirming a shootout goal with no extra fields; the full constructor only
 * passes fixture, time and action id to the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutGoalConfirmedEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutGoalConfirmedEvent()
    {
    }

    public PenaltyShootoutGoalConfirmedEvent(string fixtureId, DateTime utcEventTime, int gameActionId)
        : base(fixtureId, utcEventTime, gameActionId)
    {
    }
}
