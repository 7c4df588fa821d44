/*
 * Workflow-step event placing a shootout attempt's result in a shot outcome zone and a location
 * within it; the full constructor passes identifying arguments to the base, then stores both.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutOutcomeLocationAssignedEvent : GameActionWorkflowStepEvent
{
    public PenaltyShootoutOutcomeLocationAssignedEvent()
    {
    }

    public PenaltyShootoutOutcomeLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ShotOutcomeZone section, Location locationWithinSection)
        : base(fixtureId, utcEventTime, gameActionId)
    {
        Section = section;
        LocationWithinSection = locationWithinSection;
    }

    /// <summary>
    /// This section name matches the penalty outcome-location event, not the outcomeZone name of
    /// the shootout insert and edit events.
    /// </summary>
    [DataMember(Name = "section")]
    public ShotOutcomeZone Section { get; set; }

    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }
}
