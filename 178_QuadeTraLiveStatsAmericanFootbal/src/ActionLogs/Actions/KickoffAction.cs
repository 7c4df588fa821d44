/*
 * Records a kickoff by the team given at construction, including an optional onside recovery, and
 * reports which players took part for each team.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class KickoffAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithTeam,
        IPlayEndingAction
    {
        public override ActionType Type => ActionType.Kickoff;

        public YardLine YardLine { get; set; }

        public long? KickerId { get; set; }

        public bool WasTaken { get; set; }

        public bool IsOnside { get; set; }

        public TeamId? OnsideRecoverTeamId { get; set; }

        public long? OnsideRecoverPlayerId { get; set; }

        public YardLine OnsideRecoverYardLine { get; set; }

        public ActionType? Outcome { get; set; }

        /// <summary>
        /// Not nullable because must be initialized at the start of game
        /// </summary>
        public TeamId TeamId { get; set; }

        public KickoffAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Only an onside recovery by playTeam ends the play here. With no recovery team recorded,
        /// or a recovery by the other team, the play continues.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return OnsideRecoverTeamId == playTeam;
        }

        /// <summary>
        /// The two checks are independent. If the kicking team recovers its own onside kick, a
        /// query for that team returns the kicker and then the recovering player.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                if (KickerId != null) yield return KickerId.Value;
            }

            if (OnsideRecoverTeamId == teamId)
            {
                if (OnsideRecoverPlayerId != null) yield return OnsideRecoverPlayerId.Value;
            }
        }
    }
}
