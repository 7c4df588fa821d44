using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class DelayedPenaltyAction : GameAction
    {
        /// <summary>
        /// Always registers as ActionType.DelayedPenalty, whatever the caller passes; the team is
        /// kept separately in TeamId.
        /// </summary>
        public DelayedPenaltyAction(Guid id, Guid periodId, TimeSpan gameClock, TeamId teamId,
            int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber)
            : base(id, ActionType.DelayedPenalty, periodId, gameClock,
                  periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            TeamId = teamId;
        }

        public TeamId TeamId { get; set; }
    }
}
