/*
 * Logs the end of a game with the resulting state and a free-text reason, both given to the
 * constructor. It also carries a settable end time and an optional finalization time. It keeps the
 * base default, so its workflow counts as finished from creation.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class GameEndAction : GameAction
    {
        public DateTime GameEnded { get; set; }

        public DateTime? GameFinalized { get; set; }

        public GameState GameState { get; set; }

        public string Reason { get; set; }

        public GameEndAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber, GameState gameState, string reason)
            : base(id, ActionType.GameEnd, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            GameState = gameState;
            Reason = reason;
        }
    }
}
