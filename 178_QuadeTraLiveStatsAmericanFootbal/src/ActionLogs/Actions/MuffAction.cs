/*
 * Records a muffed ball attributed to the team given at construction, naming the player or team
 * involved, the resulting line of scrimmage and an optional outcome.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class MuffAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithPlayer, IActionWithTeam
    {
        public override ActionType Type => ActionType.Muff;
        /// <summary>
        /// Line of Scrimmage after play
        /// </summary>
        public YardLine YardLine { get; set; }

        public PlayerOrTeam PlayerOrTeam { get; set; }

        public ActionType? Outcome { get; set; }

        public TeamId TeamId { get; set; }

        public MuffAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        /// <summary>
        /// A query for the muffing team yields the player only when PlayerOrTeam is set and is a
        /// player. Any other team, or a team entry, yields nothing.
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
