/*
 * Workflow step that assigns a goal action to a scorer, carrying the scoring team and an optional
 * scorer player id.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The goal allocated to player event.
    /// </summary>
    [DataContract]
    public class GoalAllocatedToPlayerEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "scorerTeamId")]
        public TeamId ScorerTeamId { get; set; }

        /// <summary>
        /// Null when no player is allocated; the constructor stores whatever it is given.
        /// </summary>
        [DataMember(Name = "scorerPlayerId")]
        public int? ScorerPlayerId { get; set; }

        public GoalAllocatedToPlayerEvent()
        { }

        /// <summary>
        /// Only fixture, event time and action id go to the base workflow-step event.
        /// </summary>
        public GoalAllocatedToPlayerEvent(string fixtureId, DateTime utcEventTime, int gameActionId, TeamId scorerTeamId, int? scorerPlayerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            ScorerTeamId = scorerTeamId;
            ScorerPlayerId = scorerPlayerId;
        }
    }
}
