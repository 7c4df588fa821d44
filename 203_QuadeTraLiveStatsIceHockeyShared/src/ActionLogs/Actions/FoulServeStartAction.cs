/*
 * Marks the point where a penalized player starts serving a penalty. It is linked to that penalty
 * by PenaltyId and carries the player, the team and an optional foul type. It needs no further
 * input, so the base default treats its workflow as finished at once.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class FoulServeStartAction : GameAction, IParticipationGameAction
    {
        public FoulServeStartAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber) :
            base(id, ActionType.FoulServeStart, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
        }

        public Guid PenaltyId { get; set; }

        public Guid PlayerId { get; set; }

        public TeamId TeamId { get; set; }

        public FoulType? FoulType { get; set; }

        /// <summary>
        /// Yields exactly one id, PlayerId, every time, because the property is not nullable and is
        /// never checked.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                yield return PlayerId;
            }
        }
    }
}
