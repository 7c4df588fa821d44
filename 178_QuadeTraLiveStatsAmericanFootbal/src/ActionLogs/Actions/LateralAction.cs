/*
 * Records a lateral by the team given at construction, with the player or team that made it, the
 * spot and an optional outcome.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class LateralAction : PlayGameAction, IActionWithPlayer, IActionWithYardLine, IActionWithOutcome, IActionWithTeam
    {
        public override ActionType Type => ActionType.Lateral;

        public PlayerOrTeam PlayerOrTeam { get; set; }
        public YardLine YardLine { get; set; }

        public ActionType? Outcome { get; set; }

        public TeamId TeamId { get; set; }

        public LateralAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        /// <summary>
        /// Only the lateral's own team gets a player back, and only when PlayerOrTeam is set and
        /// holds a player. A team entry or a null yields nothing.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                if (PlayerOrTeam?.IsPlayer() == true)
                {
                    yield return PlayerOrTeam.GetPlayerValue();
                }
            }
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }
    }
}
