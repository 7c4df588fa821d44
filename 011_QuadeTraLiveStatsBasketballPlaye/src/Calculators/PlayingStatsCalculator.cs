/*
 * Computes each team's per-player on-court intervals over a time range. GetPlayingStats runs the
 * team calculation for Team1 and Team2 and copies the action ID bounds through unchanged. For each
 * team, the lineup at the range start comes from the last substitution group for that team before
 * the start, or from the starters if there is none, and every player in it starts on court at the
 * start. The team's groups inside the range are then replayed in array order, and any stretch
 * still open is closed at the range end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Calculators
{
    internal static class PlayingStatsCalculator
    {
        /// <summary>
        /// ActionIdFrom and ActionIdTo are only stored; the intervals depend on the time range, the
        /// groups, the starters and the rules.
        /// </summary>
        public static PlayingStats GetPlayingStats(MatchTimeRange timeRange, SubstitutionGroupBase[] substitutionGroups, GameRulesInfoDto gameRules, PlayersOnCourt starters, int? actionIdStart, int? actionIdEnd)
        {
            var result = new PlayingStats();
            
            result.ActionIdFrom = actionIdStart;
            result.ActionIdTo = actionIdEnd;
            result.PlayerStats = new[]
            {
                TeamIdDto.Team1,
                TeamIdDto.Team2
            }.ToDictionary(teamId => teamId, teamId => GetTeamPlayingStats(teamId, timeRange.From, timeRange.To, substitutionGroups, starters, gameRules));
            
            return result;
        }

        private static Player[] GetTeamPlayingStats(TeamIdDto teamId, PeriodTime fromTime, PeriodTime toTime, SubstitutionGroupBase[] substitutionGroups, PlayersOnCourt starters, GameRulesInfoDto gameRules)
        {
            // A null start falls back to period 1 at the rules' period length. A null end falls
            // back to a PeriodTime built from int.MaxValue and TimeSpan.MaxValue, so only a given
            // end narrows the range.
            var from = fromTime ?? new PeriodTime(1, false, gameRules.PeriodLength);
            var to = toTime ?? new PeriodTime(int.MaxValue, true, TimeSpan.MaxValue);

            var players = GetInitialPlayersForTeamPlayingStats(teamId, from, substitutionGroups, starters, gameRules);

            // Both bounds are inclusive here, while the opening lineup uses only groups strictly
            // before from. A group exactly at from is therefore replayed rather than folded into
            // the starting lineup.
            foreach (var sg in substitutionGroups.Where(sg => sg.ContainsTeamSubstitution(teamId) && sg.GameTime.PeriodTime >= from && sg.GameTime.PeriodTime <= to))
            {
                HandleSubstitutionsForTeamPlayingStats(teamId, sg.GetSubstitutions(teamId), players);
            }

            // Every stretch still open is closed at the range end. With range 0:00–10:00, a player
            // who starts on court, goes out at 5:00 and comes in at 8:00 gets the intervals
            // 0:00–5:00 and 8:00–10:00.
            players.Values.ForEach(p => p.FinalizePlayingInterval(to.CalculateMatchTime(gameRules)));
            
            return players.Values.ToArray();
        }

        private static Dictionary<long, Player> GetInitialPlayersForTeamPlayingStats(TeamIdDto teamId, PeriodTime from, SubstitutionGroupBase[] substitutionGroups, PlayersOnCourt starters, GameRulesInfoDto gameRules)
        {
            // LastOrDefault treats array order as time order. That group's lineup after its
            // substitutions is the lineup on court when the range opens.
            var sg = substitutionGroups.LastOrDefault(sg => sg.ContainsTeamSubstitution(teamId) && sg.GameTime.PeriodTime < from);
            
            var players = (sg != null ? sg.PlayersOnCourt(teamId) : starters[teamId])
                .ToDictionary(id => id, p => new Player(p, teamId, from.CalculateMatchTime(gameRules), null));
        
            if (sg == null)
            {
                return players;
            }

            //Subs starts players if needed
            var subs = sg.GetSubstitutions(teamId);

            foreach (var player in players.Values)
            {
                var sub = subs.LastOrDefault(s => s.PlayerId == player.Id && s.IsOut == false);
                if (sub != null)
                {
                    player.SubIn(sub.GameTime.MatchTime, sub.Id);
                }
            }
            return players;
        }

        private static void HandleSubstitutionsForTeamPlayingStats(TeamIdDto teamId, IEnumerable<Substitution> subs, IDictionary<long, Player> players)
        {
            // A player who first appears through a substitution in the range is created off court,
            // so their first in-substitution opens their first interval.
            Player GetOrAddPlayer(long playerId)
            {
                if (players.TryGetValue(playerId, out var player))
                {
                    return player;
                }

                player = new Player(playerId, teamId, null, null);
                players.Add(playerId, player);

                return player;
            }

            foreach (var sub in subs)
            {
                var player = GetOrAddPlayer(sub.PlayerId);
                // Player ignores an out for someone already off court and an in for someone
                // already on court. Within a group, the order of outs and ins for different
                // players therefore does not change the result.
                if (sub.IsOut)
                {
                    player.SubOut(sub.GameTime.MatchTime, sub.Id);
                }
                else
                {
                    player.SubIn(sub.GameTime.MatchTime, sub.Id);
                }
            }
        }
    }
}
