/*
 * Collects, in input order, one ScoreWithPeriod for each play that raised the given team's score
 * other than by a safety, copying the period, team and point delta.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class PointsOffTurnoverHandler
    {
        public static List<ScoreWithPeriod> GetPointsOffTurnover(TeamId scoringTeamId, PlayStatistics[] playStats)
        {
            // Plays are dropped if they have no score, a safety, a delta of zero or less, or
            // another team's score. The method itself does not check for turnovers.
            var turnoverTdPlays = playStats
               .Where(
                    x => x.Score != null &&
                         (x.Score.ScoringType != ScoringType.Safety && x.Score.ScoreDelta > 0) &&
                         x.Score.TeamId == scoringTeamId)
               .ToArray();

            var scores = new List<ScoreWithPeriod>();
            turnoverTdPlays.ForEach(x => scores.Add(new ScoreWithPeriod(x.Period, x.Score.TeamId, x.Score.ScoreDelta)));
            return scores;
        }
    }
}
