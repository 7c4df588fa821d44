/*
 * Workflow-step event assigning the player who committed the penalty foul; the id is nullable, and
 * the full constructor passes fixture, time and action id to the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyFoulCommitterAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyFoulCommitterAssignedEvent()
    {
    }

    public PenaltyFoulCommitterAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int? playerId)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        PlayerId = playerId;
    }

    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }
}
