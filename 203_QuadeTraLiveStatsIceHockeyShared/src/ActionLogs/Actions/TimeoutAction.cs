/*
 * Records a timeout in a period with its timeout type and an optional team.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class TimeoutAction : GameAction
    {
        public TimeoutType TimeoutType { get; set; }
        /// <summary>
        /// Nullable, so a timeout need not belong to either team.
        /// </summary>
        public TeamId? TeamId { get; set; }

        public TimeoutAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, TimeoutType timeoutType, TeamId? teamId, int actionNumber)
            : base(id, ActionType.Timeout, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            TimeoutType = timeoutType;
            TeamId = teamId;
        }
    }
}
