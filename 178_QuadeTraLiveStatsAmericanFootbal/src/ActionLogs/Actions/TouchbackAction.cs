/*
 * Records a touchback for a team; it always ends the play, whatever the play team.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class TouchbackAction : PlayGameAction, IActionWithTeam, IPlayEndingAction, IActionWithEndZone
    {
        public override ActionType Type => ActionType.Touchback;
        /// <summary>
        /// Unlike safeties and touchdowns, the end zone here is the team's own, not the opposite
        /// team's.
        /// </summary>
        public TeamId EndZone => TeamId;

        public TeamId TeamId { get; set; }

        public TouchbackAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        public bool EndsPlay(TeamId _)
        {
            return true;
        }
    }
}
