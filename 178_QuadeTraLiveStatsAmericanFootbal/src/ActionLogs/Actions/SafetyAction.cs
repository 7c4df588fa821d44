/*
 * Records a safety credited to a team, with its player, points and a confirmation flag. It always
 * ends the play and yields points unless a penalty nullifies it. The end zone is the opposite
 * team's and is derived from TeamId.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class SafetyAction : PlayGameAction, IScoringAction, IActionWithTeam, IActionWithPlayer, IPlayEndingAction, IActionWithEndZone, IConfirmableAction
    {
        public override ActionType Type => ActionType.Safety;
        /// <summary>
        /// Derived on every read, so changing TeamId also moves the end zone.
        /// </summary>
        public TeamId EndZone => TeamId.GetOppositeTeam();

        public TeamId TeamId { get; set; }
        public PlayerOrTeam PlayerOrTeam { get; set; }
        /// <summary>
        /// Computed on read. With Points 2 and no nullification, the delta is 2 for TeamId; once
        /// NullifiedByPenalty is set, it drops to Score.Zero.
        /// </summary>
        public Score ScoreDelta => NullifiedByPenalty ? Score.Zero : new Score(Points, TeamId); 
        public bool NullifiedByPenalty { get; set; }
        public int Points { get; set; }
        public bool Confirmed { get; private set; }

        public SafetyAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        public bool EndsPlay(TeamId playTeam)
        {
            // A safety ends the play whatever the play team.
            return true;
        }

        public void Confirm()
        {
            Confirmed = true;
        }

        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId && PlayerOrTeam?.IsPlayer() == true)
            {
                yield return PlayerOrTeam.GetPlayerValue();
            }
        }
    }
}
