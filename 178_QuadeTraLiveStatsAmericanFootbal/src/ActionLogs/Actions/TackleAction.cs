/*
 * Records a tackle by a team, with yard line, first and optional second tackler, an out-of-bounds
 * flag and outcome. A tackle always ends the play.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class TackleAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithTeam, IActionWithTacklers, IPlayEndingAction
    {
        public override ActionType Type => ActionType.Tackle;

        public YardLine YardLine { get; set; }
        public PlayerOrTeam Tackler { get; set; }
        public long? SecondTacklerId { get; set; }
        public ActionType? Outcome { get; set; }
        public TeamId TeamId { get; set; }
        public bool IsOutOfBounds { get; set; }

        public TackleAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// A tackle counts as assisted exactly when a second tackler id is set, whatever the first
        /// tackler holds.
        /// </summary>
        public bool IsAssisted() => SecondTacklerId.HasValue;

        public bool EndsPlay(TeamId _)
        {
            return true;
        }

        /// <summary>
        /// Only the tackling team gets ids: first the tackler when it holds a player, then the
        /// second tackler when one is set.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId != teamId)
            {
                yield break;
            }

            if (Tackler?.IsPlayer() == true)
            {
                yield return Tackler.GetPlayerValue();
            }

            if (SecondTacklerId.HasValue)
            {
                yield return SecondTacklerId.Value;
            }
        }
    }
}
