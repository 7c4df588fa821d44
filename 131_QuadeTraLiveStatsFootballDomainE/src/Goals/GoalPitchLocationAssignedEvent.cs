/*
 * Workflow step that records where on the pitch a goal was scored.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalPitchLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// The wire name is "goalLocation", whereas the goal edit and insert events use
        /// "pitchLocation" for their Location value.
        /// </summary>
        [DataMember(Name = "goalLocation")]
        public Location GoalLocation { get; set; }

        public GoalPitchLocationAssignedEvent()
        { }

        public GoalPitchLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, Location goalLocation)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GoalLocation = goalLocation;
        }
    }
}
