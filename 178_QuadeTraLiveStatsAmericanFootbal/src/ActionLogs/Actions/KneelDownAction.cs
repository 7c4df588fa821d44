/*
 * Records a kneel-down at a yard line by the team given at construction; it always ends the play.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class KneelDownAction : PlayGameAction, IActionWithYardLine, IActionWithTeam, IPlayEndingAction
    {
        public override ActionType Type => ActionType.KneelDown;

        public YardLine YardLine { get; set; }

        public TeamId TeamId { get; set; }
        
        public KneelDownAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// playTeam is ignored, and a kneel-down ends the play whatever else was recorded.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return true;
        }
    }
}
