/*
 * Workflow step that records which goal net section a goal went into and the location within that
 * section, both set together by the full constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalNetSectionAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Not nullable, unlike the section on the edit and insert events, so a missing value reads
        /// as the enum default.
        /// </summary>
        [DataMember(Name = "section")]
        public GoalNetSection Section { get; set; }

        [DataMember(Name = "locationWithinGoalNetSection")]
        public Location LocationWithinGoalNetSection { get; set; }

        public GoalNetSectionAssignedEvent()
        { }

        public GoalNetSectionAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GoalNetSection section, Location locationWithinGoalNetSection)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Section = section;
            LocationWithinGoalNetSection = locationWithinGoalNetSection;
        }
    }
}
