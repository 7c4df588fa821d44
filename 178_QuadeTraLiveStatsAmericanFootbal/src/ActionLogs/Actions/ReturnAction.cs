/*
 * Records a return by a team with its yard line, returner, outcome and a no-return flag, and may
 * end the play.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class ReturnAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithPlayer, IActionWithTeam, IActionWithInheritablePlayer, IPlayEndingAction
    {
        public override ActionType Type => ActionType.Return;

        public YardLine YardLine { get; set; }
        public PlayerOrTeam PlayerOrTeam { get; set; }
        public ActionType? Outcome { get; set; }
        public TeamId TeamId { get; set; }
        public bool NoReturn { get; set; }

        public ReturnAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// The play team is ignored. The play ends only when NoReturn is set; otherwise the return
        /// does not end it.
        /// </summary>
        public bool EndsPlay(TeamId _)
        {
            return NoReturn;
        }

        /// <summary>
        /// Yields the returner's id for the returning team when PlayerOrTeam holds a player; other
        /// teams get nothing.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId && PlayerOrTeam?.IsPlayer() == true)
            {
                yield return PlayerOrTeam.GetPlayerValue();
            }
        }
    }
}
