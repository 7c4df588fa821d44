/*
 * Workflow-step event placing a penalty's result within a shot outcome zone and a location inside
 * that zone; the full constructor passes the identifying arguments to the base and then stores
 * both.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyOutcomeLocationAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyOutcomeLocationAssignedEvent()
    {
    }

    public PenaltyOutcomeLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ShotOutcomeZone section, Location locationWithinSection)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        Section = section;
        LocationWithinSection = locationWithinSection;
    }

    /// <summary>
    /// Non-nullable here, whereas the penalty insert and edit events allow a null Section.
    /// </summary>
    [DataMember(Name = "section")]
    public ShotOutcomeZone Section { get; set; }

    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }
}
