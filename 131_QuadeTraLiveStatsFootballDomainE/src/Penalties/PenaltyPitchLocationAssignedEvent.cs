/*
 * Workflow-step event assigning where on the pitch a penalty was taken; the full constructor
 * passes fixture, time and action id to the base, then stores the location.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyPitchLocationAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyPitchLocationAssignedEvent()
    {
    }

    public PenaltyPitchLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, Location pitchLocation)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        PitchLocation = pitchLocation;
    }

    [DataMember(Name = "pitchLocation")]
    public Location PitchLocation { get; set; }
}
