/*
 * Decides whether a game action falls inside the time window of a report's ActionFilter. A null
 * filter admits everything. Starting-lineup and shootout actions follow their own filter flags.
 * All other actions are tested by period and game clock.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Extensions
{
    public static class GameActionExtensions
    {
        public static bool IsActionIncludedInReport(this IGameAction action, ActionFilter timeFilter)
        {
            if (timeFilter == null)
            {
                return true;
            }

            // These casts rely on Type matching the concrete class, since a mismatch throws
            // InvalidCastException.
            if (action.Type == ActionType.StartingLineups)
            {
                return ((StartingLineupsAction)action).IsActionIncludedInReport(timeFilter);
            }

            if (action.Type == ActionType.Shootout)
            {
                return ((ShootoutAction)action).IsActionIncludedInReport(timeFilter);
            }

            // In the starting period the clock must be at or below StartingGameClock, and in the
            // ending period at or above EndingGameClock; with a start of 15:00, an action at 16:00
            // in that period is excluded.
            bool inDateRange = (action.PeriodId != null) && timeFilter.IncludedPeriods.ContainsKey(action.PeriodId.Value) &&
                               ((action.PeriodId != timeFilter.StartingPeriodId) || action.GameClock <= timeFilter.StartingGameClock);
            bool beforeEnd = (action.PeriodId != timeFilter.EndingPeriodId) || action.GameClock >= timeFilter.EndingGameClock;
            return inDateRange && beforeEnd;
        }

        private static bool IsActionIncludedInReport(this StartingLineupsAction action, ActionFilter timeFilter) =>
            timeFilter.IsGameStartIncluded;

        private static bool IsActionIncludedInReport(this ShootoutAction action, ActionFilter timeFilter) =>
            timeFilter.IsShootoutsIncluded;
    }
}
