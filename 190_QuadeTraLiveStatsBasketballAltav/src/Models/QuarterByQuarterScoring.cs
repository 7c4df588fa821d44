/*
 * Accumulates points per player per period, kept separately for each team in nested dictionaries
 * keyed first by player id, then by period. Add creates missing entries and sums repeated ones.
 * GetPlayerPeriodScoredPoints reads them back and returns zero where nothing was recorded. Both go
 * through GetScorings to pick the team's dictionary.
 */
using System.Collections.Generic;
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class QuarterByQuarterScoring
    {
        private readonly Dictionary<int, Dictionary<Period, int>> team1Scorings;
        private readonly Dictionary<int, Dictionary<Period, int>> team2Scorings;

        public QuarterByQuarterScoring()
        {
            this.team1Scorings = new Dictionary<int, Dictionary<Period, int>>();
            this.team2Scorings = new Dictionary<int, Dictionary<Period, int>>();
        }

        public int GetPlayerPeriodScoredPoints(TeamIdDto teamId, int playerId, Period period) 
        {
            var scorings = this.GetScorings(teamId);
            // Stays 0 when the player or the period is absent, because TryGetValue writes
            // default(int) on a miss.
            var points = 0;
            if(scorings.TryGetValue(playerId, out var periodPoints))
            {
                periodPoints.TryGetValue(period, out points);
            }

            return points;
        }

        internal void Add(TeamIdDto teamId, int playerId, Period period, int poionts)
        {
            var scorings = this.GetScorings(teamId);
            // Example: Add(Team1, 7, P1, 2) then Add(Team1, 7, P1, 3) leaves 5 for player 7 in P1.
            // A later Add for P2 opens a separate entry that starts at its own points.
            if (!scorings.TryGetValue(playerId, out var periodPoints))
            {
                periodPoints = new Dictionary<Period, int> { { period, poionts } };
                scorings.Add(playerId, periodPoints);
            }
            else
            {
                if (!periodPoints.ContainsKey(period))
                {
                    periodPoints.Add(period, poionts);
                }
                else
                {
                    // Points are summed as given, so a negative value lowers the stored total.
                    periodPoints[period] += poionts;
                }
            }
        }

        /// <summary>
        /// Only Team1 and Team2 are valid; any other id, Unspecified included, throws.
        /// </summary>
        private Dictionary<int, Dictionary<Period, int>> GetScorings(TeamIdDto teamId)
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    return this.team1Scorings;
                case TeamIdDto.Team2:
                    return this.team2Scorings;
            }

            throw new InvalidOperationException($"Team id {teamId} is not supported");
        }
    }
}
