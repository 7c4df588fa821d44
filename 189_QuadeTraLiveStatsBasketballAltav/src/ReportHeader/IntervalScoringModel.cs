/*
 * Turns a list of per-interval score increments into running cumulative scores grouped under
 * period headers. Each entry adds its team points to running totals, and the totals are appended
 * to the group named by the entry's period string.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader
{
    public class IntervalScoringModel : ReportModelBase
    {
        public string Team1Code { get; }
        public string Team2Code { get; }
        public int IntervalInMinnutes { get; }

        public PeriodIntervaledScoreModel[] PeriodScores { get; }
        public string[] PeriodHeaders => PeriodScores.Select(s => s.Header).ToArray();

        public IntervalScoringModel(string team1Code, string team2Code, int intervalInMinnutes, List<ScoreWithPeriod> intervalScores)
        {
            Team1Code = team1Code;
            Team2Code = team2Code;
            IntervalInMinnutes = intervalInMinnutes;
            
            var dict = new Dictionary<string, PeriodIntervaledScoreModel>();
            // The running totals are never reset between periods; Q1 increments of 10-8 followed
            // by a Q2 increment of 12-15 record 22-23 under Q2.
            var team1AccumulatedScore = 0;
            var team2AccumulatedScore = 0;

            foreach (var gameScore in intervalScores)
            {
                team1AccumulatedScore += gameScore.Team1Score;
                team2AccumulatedScore += gameScore.Team2Score;

                var key = gameScore.Period.ToPeriodString();
                // Entries with the same period string share one group even when they are not
                // consecutive.
                if (!dict.TryGetValue(key, out var periodScore))
                {
                    periodScore = new PeriodIntervaledScoreModel(key);
                    dict.Add(key, periodScore);
                }

                periodScore.Team1Scores.Add(team1AccumulatedScore);
                periodScore.Team2Scores.Add(team2AccumulatedScore);
            }

            PeriodScores = dict.Values.ToArray();
        }
    }
}
