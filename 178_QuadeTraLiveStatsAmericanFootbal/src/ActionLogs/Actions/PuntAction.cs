/*
 * Records a punt by a team: the punter, whether and by whom it was blocked, and an optional
 * outcome.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class PuntAction : PlayGameAction, IActionWithOutcome, IActionWithTeam
    {
        public override ActionType Type => ActionType.Punt;

        public bool Blocked { get; set; }
        public long? BlockedByPlayerId { get; set; }
        public ActionType? Outcome { get; set; }
        public TeamId TeamId { get; set; }
        public PlayerOrTeam Punter { get; set; }
        
        public PuntAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        /// <summary>
        /// Yields player ids only for the team that did not punt. Asking for the punting team gives
        /// nothing, so the punter is never returned. The opposing team gets the blocker id when one
        /// is set.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                yield break;
            }

            if (BlockedByPlayerId.HasValue)
            {
                yield return BlockedByPlayerId.Value;
            }
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }
    }
}
