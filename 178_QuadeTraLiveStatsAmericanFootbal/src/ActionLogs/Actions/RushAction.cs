/*
 * Records a rush by a team: the rusher as player-or-team, optional direction, QB scramble flag and
 * outcome.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class RushAction : PlayGameAction, IActionWithOutcome, IActionWithTeam, IActionWithPlayer
    {
        public override ActionType Type => ActionType.Rush;

        public PlayerOrTeam PlayerOrTeam { get; set; }
        public Direction? Direction { get; set; }
        public ActionType? Outcome { get; set; }
        /// <summary>
        /// Nullable, so a value not yet entered stays distinct from false.
        /// </summary>
        public bool? QBScramble { get; set; }
        public TeamId TeamId { get; set; }

        public RushAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Yields the rusher's id only for the rushing team, and only when PlayerOrTeam is a player
        /// rather than a team.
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
