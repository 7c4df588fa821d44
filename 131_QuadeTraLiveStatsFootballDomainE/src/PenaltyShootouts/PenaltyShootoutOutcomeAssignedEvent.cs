/*
 * Workflow-step event setting a shootout attempt's outcome with the PenaltyOutcome type; unlike
 * the penalty outcome event it carries no game time or actual UTC time.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutOutcomeAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutOutcomeAssignedEvent()
    {
    }

    public PenaltyShootoutOutcomeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, PenaltyOutcome outcome)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        Outcome = outcome;
    }

    [DataMember(Name = "outcome")]
    public PenaltyOutcome Outcome { get; set; }
}
