/*
 * Represents a downed punt in a play, holding the team given at construction, the yard line and an
 * optional player or team. It reports that it ends the play whatever the play team is.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class DownedPuntAction : PlayGameAction, IActionWithYardLine, IActionWithPlayer, IPlayEndingAction
    {
        public DownedPuntAction(Guid id,
            Guid driveId,
            Guid playId,
            TeamId teamId)
            : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public override ActionType Type => ActionType.DownedPunt;
        public TeamId TeamId { get; set; }
        public YardLine YardLine { get; set; }
        public PlayerOrTeam? PlayerOrTeam { get; set; }

        /// <summary>
        /// Yields at most one id, and only when the requested team equals TeamId and PlayerOrTeam
        /// is a player. A null PlayerOrTeam reaches the ?? false and yields nothing.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId && (PlayerOrTeam?.IsPlayer() ?? false))
                yield return PlayerOrTeam!.GetPlayerValue();
        }

        /// <summary>
        /// Returns true for any playTeam.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return true;
        }
    }
}
