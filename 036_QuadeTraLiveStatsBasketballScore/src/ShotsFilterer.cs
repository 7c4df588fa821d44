/*
 * Three lazy LINQ filters over translated actions: by an inclusive match-time range, by an
 * action-id window, and by team, player, outcome and shot value. ScoreService chains the first or
 * second with the third. The results are deferred, so each enumeration runs the filters again over
 * the source.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation
{
    internal static class ShotsFilterer
    {
        internal static IEnumerable<Shot> FilterShots(IEnumerable<GameAction> gameActions, MatchTimeRange timeRange,
            GameRulesInfoDto gameRules)
        {
            // A missing range or bound becomes 0 or TimeSpan.MaxValue, leaving that end open; both
            // ends are inclusive.
            ConvertMatchTimeRange(gameRules, timeRange, out var from, out var to);

            return gameActions.Where(a => a is Shot).Cast<Shot>()
                .Where(s => s.MatchTime >= from && s.MatchTime <= to);
        }
        internal static IEnumerable<Shot> FilterShots(GameAction[] gameActions, int? fromActionId, int? toActionId)
        {
            IEnumerable<GameAction> result = gameActions;

            if (fromActionId.HasValue)
            {
                // Drops everything up to and including fromActionId; if that id is not present,
                // nothing remains.
                result = gameActions.SkipWhile(ga => ga.Id != fromActionId.Value).Skip(1);
            }
            if (toActionId.HasValue)
            {
                // Stops before toActionId, which is excluded. The search starts only after
                // fromActionId, and if the id is not found the window runs to the end.
                result = result.TakeWhile(a => a.Id != toActionId);
            }

            return result.OfType<Shot>();
        }
        internal static IEnumerable<Shot> FilterShots(IEnumerable<Shot> shotsToFilter, TeamIdDto teamId, long[] playerIds,
            bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers, bool shotsByAllPlayers)
        {
            var shots = shotsToFilter.Where(s => s.TeamId == teamId);

            if (!shotsByAllPlayers)
            {
                // When the filter is limited to listed players, shots without a player id are
                // always dropped.
                shots = shots.Where(s => s.PlayerId != null && ((long)s.PlayerId).In(playerIds));
            }

            if (!includeMade)
            {
                // Leaves only misses. If includeMissed is also false, no shot passes.
                shots = shots.Where(s => s.Points == 0);
            }

            if (!includeMissed)
            {
                shots = shots.Where(s => s.Points > 0);
            }

            if (!include2Pointers)
            {
                // Uses PointsIfMade, so a missed three is still a 3-pointer. Shots with any other
                // value, such as 1, pass both value filters.
                shots = shots.Where(s => s.PointsIfMade != 2);
            }

            if (!include3Pointers)
            {
                shots = shots.Where(s => s.PointsIfMade != 3);
            }

            return shots;
        }

        private static void ConvertMatchTimeRange(GameRulesInfoDto gameRules, MatchTimeRange range, out TimeSpan from, out TimeSpan to)
        {
            // Bounds are converted with the game rules; a null range or null bound falls back to
            // the open end.
            from = range?.From?.CalculateMatchTime(gameRules) ?? TimeSpan.Zero;
            to = range?.To?.CalculateMatchTime(gameRules) ?? TimeSpan.MaxValue;
        }
    }
}
