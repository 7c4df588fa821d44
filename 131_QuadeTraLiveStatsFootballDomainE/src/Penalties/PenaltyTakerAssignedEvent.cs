/*
 * Workflow-step event assigning the penalty taker by a non-nullable player id, unlike the nullable
 * TakingPlayerId on the penalty insert and edit events.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyTakerAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyTakerAssignedEvent()
    {
    }

    public PenaltyTakerAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        PlayerId = playerId;
    }

    [DataMember(Name = "playerId")]
    public int PlayerId { get; set; }
}
