/*
 * Records one face-off in the action log. The constructor fixes its identity, period data,
 * location and reason through the shared base, and the two players and the winning team are set
 * later. The action is finished once both players, the location and the winner are set. Only the
 * players already known are reported as participants.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class FaceOffAction : GameAction, IParticipationGameAction
    {
        public FaceOffAction(
            Guid id,
            Guid periodId,
            TimeSpan gameClock,
            int periodSequenceNumber,
            int periodNumber,
            PeriodType periodType,
            FaceOffLocation? location,
            FaceOffReason? reason,
            int actionNumber)
            : base(id, ActionType.FaceOff, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            Location = location;
            Reason = reason;
        }

        public Guid? TeamOnePlayerId { get; set; }
        public Guid? TeamTwoPlayerId { get; set; }
        public TeamId? WinnerTeamId { get; set; }
        public FaceOffLocation? Location { get; set; }
        public bool PuckDropped { get; set; }
        public FaceOffReason? Reason { get; set; }

        /// <summary>
        /// PuckDropped and Reason play no part here, so a face-off can finish with either still
        /// unset.
        /// </summary>
        public override bool IsWorkflowFinished =>
            TeamOnePlayerId.HasValue && TeamTwoPlayerId.HasValue && Location.HasValue && WinnerTeamId.HasValue;

        /// <summary>
        /// Yields zero, one or two ids, team one's player first, and skips any player not yet set.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (TeamOnePlayerId.HasValue)
                {
                    yield return TeamOnePlayerId.Value;
                }

                if (TeamTwoPlayerId.HasValue)
                {
                    yield return TeamTwoPlayerId.Value;
                }
            }
        }
    }
}
