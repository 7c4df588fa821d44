/*
 * Read-only view model handed to the box score Razor templates. It holds the total box score,
 * optional per-period box scores, scoring statistics and both teams' details. It also exposes
 * preformatted strings that a template can print directly. The display properties are recomputed
 * on every read from BoxScore and ScoringStats, so both must be non-null before a template touches
 * them.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using BoxScoreData = QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model.BoxScore;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.BoxScore
{
    public class BoxScoreReportModel : ReportModelBase
    {
        public BoxScoreData BoxScore { get; }
        /// <summary>
        /// Never null after construction; it is empty for the plain box score.
        /// </summary>
        public Dictionary<Period, BoxScoreData> PeriodBoxScores { get; }
        public ScoringStatistics ScoringStats { get; }
        public TeamDetailsModel Team1Detalils { get; }
        public TeamDetailsModel Team2Detalils { get; }
        public bool IncludeEfficiency { get; }
        public string Team1PointsInThePaintDisplayString => GetPointsInThePaintDisplayString(BoxScore.Team1BoxScore.InThePaintShots);
        public string Team2PointsInThePaintDisplayString => GetPointsInThePaintDisplayString(BoxScore.Team2BoxScore.InThePaintShots);
        public string Team1BigestLeadDisplayString => GetScoringDisplayString(ScoringStats.Team1.BiggestLead);
        public string Team2BigestLeadDisplayString => GetScoringDisplayString(ScoringStats.Team2.BiggestLead);
        public string Team1BigestRunDisplayString => GetBiggestRunDisplayString(ScoringStats.Team1.BiggestRunScore, ScoringStats.Team1.BiggestRunPoints);
        public string Team2BigestRunDisplayString => GetBiggestRunDisplayString(ScoringStats.Team2.BiggestRunScore, ScoringStats.Team2.BiggestRunPoints);

        public BoxScoreReportModel(BoxScoreData boxScore,
                                   Dictionary<Period, BoxScoreData> periodBoxScores,
                                   ScoringStatistics scoringStats,
                                   TeamDetailsModel team1Details,
                                   TeamDetailsModel team2Details,
                                   bool includeEfficiency,
                                   DataContracts.Printing.NamesFormat namesFormat)
        {
            BoxScore = boxScore;
            ScoringStats = scoringStats;
            IncludeEfficiency = includeEfficiency;
            NamesFormat = namesFormat;
            Team1Detalils = team1Details;
            Team2Detalils = team2Details;
            PeriodBoxScores = periodBoxScores ?? new Dictionary<Period, BoxScoreData>();
        }

        /// <summary>
        /// Static, so a template can call it without a model instance.
        /// </summary>
        public static string FormatPlayingTime(TimeSpan playingTime)
        {
            return playingTime.AsPlayingTime();
        }

        public static string FormatAdvancedBoxScorePeriodTitle(Period period)
        {
            var title = period.IsOvertime ? Resources.BoxScoreOvertimePeriod : Resources.BoxScoreRegularPeriod;
            // A period number of 0 yields the bare title. For an overtime with number 2, the
            // result is the overtime resource text followed by " 2".
            if (period.Number > 0)
            {
                title += $" {period.Number}";
            }
            return title;
        }

        private string GetPointsInThePaintDisplayString(PointsCounter points)
        {
            // Counts every made paint shot as two points: 12 made of 20 attempted, with a
            // Percentage of 60, prints "24 (12/20) 60.0".
            return $"{points.MadeShotsCount * 2} ({points.MadeShotsCount}/{points.AttemptedShotsCount}) {points.Percentage:F1}";
        }

        private string GetScoringDisplayString(Score score)
        {
            // The margin is an absolute value, so a lead for either team reads positive: both
            // 45-30 and 30-45 start with 15, as in "15 (45-30)".
            return $"{Math.Abs(score.Team1Score - score.Team2Score)} ({score.Team1Score}-{score.Team2Score})";
        }

        private string GetBiggestRunDisplayString(Score score, int points)
        {
            // Puts the run's points before the score at that moment: 10 points at 22-12 prints "10
            // (22-12)".
            return $"{points} ({score.Team1Score}-{score.Team2Score})";
        }
    }
}
