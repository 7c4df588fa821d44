/*
 * Records a fumble by the team passed to the constructor, with its spot, an optional follow-up
 * outcome and the player who forced it.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class FumbleAction : PlayGameAction, IActionWithOutcome, IActionWithYardLine, IActionWithTeam
    {
        public override ActionType Type => ActionType.Fumble;

        public YardLine YardLine { get; set; }

        public bool NoForce { get; set; }

        public long? ForcedByPlayerId { get; set; }

        public ActionType? Outcome { get; set; }

        public TeamId TeamId { get; set; }

        public FumbleAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Only the forcing player is reported, and only for a team other than the fumbling one.
        /// NoForce is not consulted, so a set ForcedByPlayerId is returned regardless.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId != teamId)
            {
                if (ForcedByPlayerId != null) yield return ForcedByPlayerId.Value;
            }
        }
    }
}
