/*
 * Workflow step that records which body part scored a goal, passing only fixture, event time and
 * action id to the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalScoringBodyPartAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Not nullable, unlike the body part on the goal edit and insert events, so this step
        /// always holds some value.
        /// </summary>
        [DataMember(Name = "scoringBodyPart")]
        public GoalScoringBodyPart ScoringBodyPart { get; set; }

        public GoalScoringBodyPartAssignedEvent()
        { }

        public GoalScoringBodyPartAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GoalScoringBodyPart scoringBodyPart)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            ScoringBodyPart = scoringBodyPart;
        }
    }
}
