/*
 * Selects the shots among the game actions whose match time lies within a range, with both ends
 * inclusive and the actions' order kept.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    internal static class ShotsFilterer
    {
        internal static IEnumerable<Shot> FilterShots(IEnumerable<GameAction> gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules)
        {
            ConvertMatchTimeRange(gameRules, timeRange, out var from, out var to);
            // The query is deferred and runs again each time the result is enumerated.
            var shots = gameActions
                        .Where(a => a is Shot)
                        .Cast<Shot>()
                        .Where(s => s.MatchTime >= from && s.MatchTime <= to);

            return shots;
        }

        /// <summary>
        /// A missing range or a missing end is open: From defaults to zero and To to
        /// TimeSpan.MaxValue, so a null range keeps every shot.
        /// </summary>
        private static void ConvertMatchTimeRange(GameRulesInfoDto gameRules, MatchTimeRange range, out TimeSpan from, out TimeSpan to)
        {
            from = range?.From?.CalculateMatchTime(gameRules) ?? TimeSpan.Zero;
            to = range?.To?.CalculateMatchTime(gameRules) ?? TimeSpan.MaxValue;
        }
    }
}
