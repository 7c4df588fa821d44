/*
 * Records a touchdown credited to a team, with its scorer, points and a confirmation flag. It
 * always ends the play and lies in the opposite team's end zone.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class TouchdownAction : PlayGameAction, IActionWithInheritablePlayer, IScoringAction, IActionWithTeam, IActionWithPlayer, IPlayEndingAction, IActionWithEndZone, IConfirmableAction
    {
        public override ActionType Type => ActionType.Touchdown;
        public TeamId EndZone => TeamId.GetOppositeTeam();

        public PlayerOrTeam PlayerOrTeam { get; set; }
        public TeamId TeamId { get; set; }
        /// <summary>
        /// Read each time. With Points 6, the delta is 6 for TeamId, but it is Score.Zero whenever
        /// NullifiedByPenalty is set, so nullifying later needs no recalculation.
        /// </summary>
        public Score ScoreDelta => NullifiedByPenalty ? Score.Zero : new Score(Points, TeamId);
        public bool NullifiedByPenalty { get; set; }
        public int Points { get; set; }
        public bool Confirmed { get; private set; }

        public TouchdownAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        public bool EndsPlay(TeamId _)
        {
            return true;
        }

        /// <summary>
        /// One-way: Confirmed has a private setter, and nothing here clears it.
        /// </summary>
        public void Confirm()
        {
            Confirmed = true;
        }

        /// <summary>
        /// Yields the scorer's id for the scoring team when PlayerOrTeam holds a player.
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
