/*
 * Workflow-step event assigning a shootout taker by a non-nullable player id; the full constructor
 * passes fixture, time and action id to the base before storing it.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutTakerAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutTakerAssignedEvent()
    {
    }

    public PenaltyShootoutTakerAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        PlayerId = playerId;
    }

    [DataMember(Name = "playerId")]
    public int PlayerId { get; set; }
}
