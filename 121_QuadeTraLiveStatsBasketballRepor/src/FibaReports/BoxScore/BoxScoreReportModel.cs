/*
 * Holds everything a box score Razor template reads: the overall box score, optional per-period
 * box scores, scoring statistics and both teams' details. Templates read display strings and
 * filtered player or period lists from computed properties, which are worked out again from the
 * stored data on each access. Periods are split into first half, second half and overtime by their
 * number and overtime flag, and static helpers format playing time and period titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore
{
    public class BoxScoreReportModel : ReportModelBase
    {
        public Basketball.BoxScore.Model.BoxScore BoxScore { get; }

        /// <summary>
        /// Never null after construction; it is empty when the caller passes null.
        /// </summary>
        public Dictionary<Period, Basketball.BoxScore.Model.BoxScore> PeriodBoxScores { get; }

        public ScoringStatistics ScoringStats { get; }

        public TeamDetailsModel Team1Detalils { get; }

        public TeamDetailsModel Team2Detalils { get; }

        public bool IncludeEfficiency { get; }

        public GameTypeDto GameType { get; }

        public bool IncludeTwoPointers { get; set; }

        /// <summary>
        /// The team box score is cast to Entry to reach its in-the-paint shot counter.
        /// </summary>
        public string Team1PointsInThePaintDisplayString => GetPointsInThePaintDisplayString(((Entry)BoxScore.Team1BoxScore).InThePaintShots);
        public string Team2PointsInThePaintDisplayString => GetPointsInThePaintDisplayString(((Entry)BoxScore.Team2BoxScore).InThePaintShots);
        /// <summary>
        /// A lead is shown as the absolute margin followed by the stored score.
        /// </summary>
        public string Team1BigestLeadDisplayString => GetScoringDisplayString(ScoringStats.Team1.BiggestLead);
        public string Team2BigestLeadDisplayString => GetScoringDisplayString(ScoringStats.Team2.BiggestLead);

        public string Team1BigestRunDisplayString =>
            GetBiggestRunDisplayString(ScoringStats.Team1.BiggestRunScore, ScoringStats.Team1.BiggestRunPoints);

        public string Team2BigestRunDisplayString =>
            GetBiggestRunDisplayString(ScoringStats.Team2.BiggestRunScore, ScoringStats.Team2.BiggestRunPoints);

        /// <summary>
        /// Starters and bench split each team on IsStarter, so every player entry lands in exactly
        /// one of the two lists; the filter reruns on each access.
        /// </summary>
        public IEnumerable<PlayerEntry> Team1StarterPlayerEntries =>
            BoxScore.Team1BoxScore.GetAllPlayersBoxScoreEntries().Where(x => x.IsStarter);

        public IEnumerable<PlayerEntry> Team2StarterPlayerEntries =>
            BoxScore.Team2BoxScore.GetAllPlayersBoxScoreEntries().Where(x => x.IsStarter);

        public IEnumerable<PlayerEntry> Team1BenchPlayerEntries =>
            BoxScore.Team1BoxScore.GetAllPlayersBoxScoreEntries().Where(x => !x.IsStarter);

        public IEnumerable<PlayerEntry> Team2BenchPlayerEntries =>
            BoxScore.Team2BoxScore.GetAllPlayersBoxScoreEntries().Where(x => !x.IsStarter);

        /// <summary>
        /// Regular periods 1 and 2 form the first half and later regular periods the second half;
        /// any overtime period goes to its own list whatever its number.
        /// </summary>
        public IEnumerable<Basketball.BoxScore.Model.BoxScore> FirstHalfPeriodBoxScores =>
            PeriodBoxScores.Where(x => x.Key.Number <= 2 && !x.Key.IsOvertime).Select(x => x.Value);

        public IEnumerable<Basketball.BoxScore.Model.BoxScore> SecondHalfPeriodBoxScores =>
            PeriodBoxScores.Where(x => x.Key.Number > 2 && !x.Key.IsOvertime).Select(x => x.Value);

        public IEnumerable<Basketball.BoxScore.Model.BoxScore> OvertimePeriodBoxScores =>
            PeriodBoxScores.Where(x => x.Key.IsOvertime).Select(x => x.Value);

        public BoxScoreReportModel(
            Basketball.BoxScore.Model.BoxScore boxScore,
            Dictionary<Period, Basketball.BoxScore.Model.BoxScore> periodBoxScores,
            ScoringStatistics scoringStats,
            TeamDetailsModel team1Details,
            TeamDetailsModel team2Details,
            bool includeEfficiency,
            NamesFormat namesFormat,
            GameTypeDto gameType = GameTypeDto.Basketball)
        {
            BoxScore = boxScore;
            ScoringStats = scoringStats;
            IncludeEfficiency = includeEfficiency;
            NamesFormat = namesFormat;
            Team1Detalils = team1Details;
            Team2Detalils = team2Details;
            // Replacing null with an empty dictionary keeps the half and overtime lists from
            // throwing when no per-period data was supplied.
            PeriodBoxScores = periodBoxScores ?? new Dictionary<Period, Basketball.BoxScore.Model.BoxScore>();
            GameType = gameType;
        }

        public static string FormatPlayingTime(TimeSpan playingTime)
        {
            return playingTime.AsPlayingTime(true);
        }

        public static string FormatAdvancedBoxScorePeriodTitle(Period period)
        {
            var title = period.IsOvertime ? Resources.BoxScoreOvertimePeriod : Resources.BoxScoreRegularPeriod;
            // A number of zero or below leaves the bare title; overtime number 2 gives the
            // overtime text followed by " 2".
            if (period.Number > 0)
            {
                title += $" {period.Number}";
            }

            return title;
        }

        private string GetPointsInThePaintDisplayString(PointsCounter points)
        {
            // Paint points assume two per made shot: 12 made out of 20 attempted gives "24
            // (12/20)" followed by the percentage to one decimal place.
            return $"{points.MadeShotsCount * 2} ({points.MadeShotsCount}/{points.AttemptedShotsCount}) {points.Percentage:F1}";
        }

        private string GetScoringDisplayString(Score score)
        {
            // A score of 45-38 gives "7 (45-38)"; the absolute value keeps the margin positive
            // whichever team was ahead.
            return $"{Math.Abs(score.Team1Score - score.Team2Score)} ({score.Team1Score}-{score.Team2Score})";
        }

        private string GetBiggestRunDisplayString(Score score, int points)
        {
            // The run size is passed separately from the score, so 10 with a score of 20-12 gives
            // "10 (20-12)".
            return $"{points} ({score.Team1Score}-{score.Team2Score})";
        }
    }
}
