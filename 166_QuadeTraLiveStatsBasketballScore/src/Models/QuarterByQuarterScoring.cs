/*
 * Accumulates points per player per period, in a separate store for each of the two teams, and
 * answers how many points a player scored in a given period. Add creates the nested player and
 * period entries on first use and sums into them after that.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    public class QuarterByQuarterScoring
    {
        private readonly Dictionary<long, Dictionary<Period, int>> team1Scorings;
        private readonly Dictionary<long, Dictionary<Period, int>> team2Scorings;
        
        public QuarterByQuarterScoring()
        {
            team1Scorings = new Dictionary<long, Dictionary<Period, int>>();
            team2Scorings = new Dictionary<long, Dictionary<Period, int>>();
        }

        /// <summary>
        /// Returns 0 when the player or the period has no entry yet.
        /// </summary>
        public int GetPlayerPeriodScoredPoints(TeamIdDto teamId, long playerId, Period period)
        {
            var teamScorings = GetScorings(teamId);
            var scored = 0;
            if (teamScorings.TryGetValue(playerId, out var playerScorings))
            {
                playerScorings.TryGetValue(period, out scored);
            }
            return scored;
        }


        /// <summary>
        /// Example: adding 2 and then 3 for the same team, player and period leaves 5; a new player
        /// or a new period takes the points as its first value.
        /// </summary>
        internal void Add(TeamIdDto teamId, long playerId, Period period, int poionts)
        {
            var dict = GetScorings(teamId);

            if (!dict.TryGetValue(playerId, out var periodScorings))
            {
                periodScorings = new Dictionary<Period, int>()
                {
                    {period, poionts},
                };
                dict.Add(playerId, periodScorings);
                return;
            }

            if (!periodScorings.ContainsKey(period))
            {
                periodScorings.Add(period, poionts);
                return;
            }

            periodScorings[period] += poionts;
        }
        
        /// <summary>
        /// Only Team1 and Team2 have stores; any other id, such as Unspecified, throws
        /// InvalidOperationException from both Add and GetPlayerPeriodScoredPoints.
        /// </summary>
        private Dictionary<long, Dictionary<Period, int>> GetScorings(TeamIdDto teamId)
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    return team1Scorings;
                case TeamIdDto.Team2:
                    return team2Scorings;
                default:
                    throw new InvalidOperationException($"Team id {teamId} is not supported");
            }
        }
    }
}
