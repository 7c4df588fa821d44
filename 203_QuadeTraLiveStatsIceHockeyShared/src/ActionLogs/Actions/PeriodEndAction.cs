/*
 * Logs the end of a period with a settable end time and an optional confirmation time. It needs no
 * follow-up input, so its workflow counts as finished from creation.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class PeriodEndAction : GameAction
    {
        public PeriodEndAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber) :
            base(id, ActionType.PeriodEnd, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
        }

        public DateTime PeriodEnd { get; set; }

        public DateTime? PeriodConfirm { get; set; }
    }
}
