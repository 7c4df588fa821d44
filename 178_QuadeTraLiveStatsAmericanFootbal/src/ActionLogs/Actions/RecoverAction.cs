/*
 * Records a recovery on a play, with yard line, recovering player-or-team, optional team and
 * outcome.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class RecoverAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithPlayer, IActionWithTeam
    {
        public override ActionType Type => ActionType.Recover;

        public YardLine YardLine { get; set; }
        public ActionType? Outcome { get; set; }
        public PlayerOrTeam PlayerOrTeam { get; set; }
        /// <summary>
        /// Unlike most actions here, the team is nullable and not set by the constructor, so
        /// GetTeam can return null.
        /// </summary>
        public TeamId? TeamId { get; set; }

        public RecoverAction(Guid id, Guid driveId, Guid playId) : base(id, driveId, playId)
        {
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Yields the recovering player only when the team matches and PlayerOrTeam is a player; a
        /// null TeamId never matches.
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
