/*
 * Carries the data printed in a report header: report type, generation and game dates, venue,
 * officials, teams, scores and period scores. Most values are settable properties that the caller
 * fills after construction. Display strings are computed on each read, using the resource culture
 * for dates and times. Period scores are built up into a single comma-separated string through
 * AddPeriodScore, which SetPeriodScores calls once per score.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader
{
    public class ReportHeaderModel : ReportModelBase
    {
        #region Fields
        public string ReportTypeName { get; }
        public DateTime ReportGenerationDate { get; }

        /// <summary>
        /// A day-of-week and date pattern, followed by the culture's short time pattern.
        /// </summary>
        public string FormattedGenerationDate =>
            $"{ReportGenerationDate.ToString("ddd dd MMM yyyy", Properties.Resources.Culture)} {ReportGenerationDate.ToString("t", Properties.Resources.Culture)}";

        public string LogoImage { get; set; }

        public string CompetitionName { get; set; }

        public string ArenaStadiumName { get; set; }

        public string CompetitionPlaceAndTime
        {
            get
            {
                // Without an arena name, only the formatted date is shown.
                return string.IsNullOrEmpty(ArenaStadiumName)
                    ? FormattedDate
                    : $"{ArenaStadiumName}, {FormattedDate}";
            }
        }

        public DateTime GameDate { get; set; }

        /// <summary>
        /// Inserts the localized start-time label between the date and the time.
        /// </summary>
        public string FormattedDate =>
            $"{GameDate.ToString("ddd dd MMM yyyy", Properties.Resources.Culture)} {Properties.Resources.ReportHeaderStartTime}: {GameDate.ToString("t", Properties.Resources.Culture)}";

        public string GameNumber { get; set; }

        public TimeSpan GameDuration { get; set; }

        public string FormattedGameDuration
        {
            get
            {
                // Uses TimeSpan.Hours (0–23), so days are dropped; 2h 5m gives "02:05", and 1 day
                // 2h 5m also gives "02:05".
                var hours = GameDuration.Hours.ToString().PadLeft(2, '0');
                var minutes = GameDuration.Minutes.ToString().PadLeft(2, '0');

                return $"{hours}:{minutes}";
            }
        }

        public int Attendance { get; set; }

        public Person Referee { get; set; }

        public List<Person> Umpires { get; set; }

        public Person Commissioner { get; set; }

        public string Team1Code { get; set; }

        public string Team1Name { get; set; }

        public int Team1Score { get; set; }

        public string Team2Code { get; set; }

        public string Team2Name { get; set; }

        public int Team2Score { get; set; }

        /// <summary>
        /// Stays null until the first AddPeriodScore call.
        /// </summary>
        public string PeriodScores { get; private set; }

        
        public bool ShowCommissioner { get; set; }

        #endregion Fields

        public ReportHeaderModel(string reportTypeName, DateTime reportGenerationDate)
        {
            ReportTypeName = reportTypeName;
            ReportGenerationDate = reportGenerationDate;
            
        }

        public void AddPeriodScore(int team1Score, int team2Score)
        {
            // The first call gives "18-20", and a second call with 22 and 17 makes it "18-20,
            // 22-17"; calls append and never replace.
            PeriodScores = string.IsNullOrEmpty(PeriodScores)
                ? $"{team1Score}-{team2Score}"
                : $"{PeriodScores}, {team1Score}-{team2Score}";
        }

        public void SetPeriodScores(IEnumerable<ScoreWithPeriod> scores)
        {
            // Appends in the enumeration order of scores, so calling it twice repeats the whole
            // list.
            scores.ForEach(s => AddPeriodScore(s.Team1Score, s.Team2Score));
        }
    }
}
