/*
 * Records the starting lineups of both teams, outside any period, and treats the lineup players as
 * the action's participants.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class StartingLineupsAction : GameAction, IParticipationGameAction
    {
        public StartingLineupsAction(Guid id, TimeSpan gameClock, int actionNumber)
            : base(id, ActionType.StartingLineups, gameClock, actionNumber)
        {
            // Empty arrays keep IsWorkflowFinished false and keep Concat valid until both lineups
            // are assigned.
            TeamOneLineupPlayerIds = new Guid[] { };
            TeamTwoLineupPlayerIds = new Guid[] { };
        }

        public Guid[] TeamOneLineupPlayerIds { get; set; }
        public Guid[] TeamTwoLineupPlayerIds { get; set; }

        public override bool IsWorkflowFinished =>
            TeamOneLineupPlayerIds.Length > 0 && TeamTwoLineupPlayerIds.Length > 0;

        /// <summary>
        /// Concat does not remove a player listed in both arrays.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds =>
            TeamOneLineupPlayerIds.Concat(TeamTwoLineupPlayerIds);
    }
}
