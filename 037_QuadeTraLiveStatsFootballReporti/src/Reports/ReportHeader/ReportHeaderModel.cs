/*
 * Collects the values printed in a report header: team names and scores, period scores, game
 * details, officials and the report generation time. A caller builds it with the report type, its
 * display name and the generation time, then calls the Set methods to fill it in. Most properties
 * have private setters, so only those methods change them. Dates and times mostly use
 * Resources.Culture, while CompetitionDateAndPlace and FormatDateVenueCity use ToShortDateString.
 * Several setters turn null input into empty strings or zero scores.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using GameDetails = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.GameDetails;
using Official = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Official;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.ReportHeader
{
    public sealed class ReportHeaderModel : ReportModelBase
    {
        /// <summary>
        /// Starts as two empty names, so Team1Name, Team2Name and GetTeamName give empty text until
        /// SetTeams runs.
        /// </summary>
        private TeamsValue<string> _teamsNames = TeamsValue.Of(string.Empty, string.Empty);

        public string ReportTypeName { get; }

        public string FormattedGameTime { get; set; }

        public DataContracts.ReportType ReportType { get; }

        public WeatherCondition WeatherCondition { get; private set; }
        public int? Temperature { get; private set; }
        public string ReportGenerationDate { get; }
        public string LogoImage { get; set; }
        public string CompetitionName { get; private set; }
        public string GameNumber { get; private set; }
        public int Attendance { get; private set; }
        public string CompetitionPlaceAndTime { get; private set; }

        public string Team1Name => _teamsNames.TeamOneValue;
        public string Team2Name => _teamsNames.TeamTwoValue;
        public int Team1Score { get; private set; }
        public int Team2Score { get; private set; }
        public string PeriodScores { get; private set; }
        public string GameDuration { get; private set; }

        /// <summary>
        /// Home is TeamOne and away is TeamTwo until SetHomeAwayTeams is called.
        /// </summary>
        public TeamId HomeTeamId { get; private set; } = TeamId.TeamOne;
        public TeamId AwayTeamId { get; private set; } = TeamId.TeamTwo;

        public DateTime ScheduledOnLocal { get; private set; }
        public string City { get; private set; }
        public string Country { get; private set; }
        public string Venue { get; private set; }
        public Phase Phase { get; set; }

        public string GetTeamName(TeamId teamId) => _teamsNames.GetTeamValue(teamId);

        public string CompetitionDateAndPlace => FormatCompetitionDateAndPlace();

        public ReportHeaderModel(DataContracts.ReportType reportType, string reportTypeName, DateTime reportGenerationDate)
        {
            ReportType = reportType;
            ReportTypeName = reportTypeName;

            // Stored once as text: the formatted date, a space, then the culture's short time.
            ReportGenerationDate = $"{FormatDate(reportGenerationDate)} {FormatTime(reportGenerationDate)}";
        }

        public void SetHalftimePeriodScore(Stats halfTimeStats)
        {
            // Cleared first, so an early return leaves an empty string rather than a score from an
            // earlier call.
            SetEmptyPeriodScore();

            // Returns with PeriodScores empty when there are no halftime stats or ReportType is
            // NotIn the half-time and full-time report types.
            if (halfTimeStats == null || ReportType.NotIn(DataContracts.ReportType.HalfTimeReport, DataContracts.ReportType.FullTimeReport))
            {
                return;
            }

            // Team one's goals come first, e.g. stats of 1 and 0 give the HalfTimeScore text
            // followed by "1-0".
            PeriodScores = $"{Resources.HalfTimeScore} {FormatScore(halfTimeStats)}";
        }

        /// <summary>
        /// Regular time, extra time and shootout scores in one line, e.g. "1-1, ET 2-2, PSO 4-3";
        /// a missing part is left out.
        /// </summary>
        public void SetFullTimePeriodScore(Stats regularTimeScore, Stats extraTimeScore, Stats penaltyShootoutScore)
        {
            // FormatScore turns a null regular score into an empty string, and Where drops it;
            // with only extra time 2-2 the result is just the ExtraTimeShort text and "2-2". All
            // three null gives an empty string.
            SetEmptyPeriodScore();

            PeriodScores = string.Join(", ", new[]
            {
                FormatScore(regularTimeScore),
                extraTimeScore == null ? null : $"{Resources.ExtraTimeShort} {FormatScore(extraTimeScore)}",
                penaltyShootoutScore == null ? null : $"{Resources.PenaltyShootOutShort} {FormatScore(penaltyShootoutScore)}"
            }.Where(s => !string.IsNullOrEmpty(s)));
        }

        public void SetTeams(Team teamOne, Team teamTwo)
        {
            // A null team gets an empty name, not null.
            _teamsNames = TeamsValue.Of(teamOne?.Name ?? string.Empty, teamTwo?.Name ?? string.Empty);
        }

        public void SetHomeAwayTeams(TeamId homeTeamId, TeamId awayTeamId)
        {
            HomeTeamId = homeTeamId;
            AwayTeamId = awayTeamId;
        }

        public void SetScore(Stats stats)
        {
            // Null stats fall back to Stats.Zero.
            var scoreStats = stats ?? Stats.Zero;
            Team1Score = scoreStats.TeamOneStats;
            Team2Score = scoreStats.TeamTwoStats;
        }

        public void SetGameDuration(TimeSpan gameDuration)
        {
            // "hh" is the hours part of the span, so 95 minutes gives "01:35".
            GameDuration = gameDuration.ToString(@"hh\:mm");
        }

        public void SetGameDetails(GameDetails gameDetails)
        {
            // Null details reset the text fields and the schedule to the current local time, but
            // leave WeatherCondition, Temperature and Venue unchanged.
            if (gameDetails == null)
            {
                CompetitionName = string.Empty;
                CompetitionPlaceAndTime = string.Empty;
                GameNumber = string.Empty;
                Attendance = 0;
                ScheduledOnLocal = DateTime.Now;
                City = string.Empty;
                Country = string.Empty;
                return;
            }

            // Adds the offset to ScheduledOn; for example, 18:00 with a two-hour offset gives
            // 20:00.
            var localScheduledOn = gameDetails.ScheduledOn + gameDetails.TimeZoneOffsetFromUtc;

            CompetitionName = gameDetails.CompetitionName;
            GameNumber = gameDetails.Number.ToString();
            Attendance = gameDetails.Attendance;
            ScheduledOnLocal = localScheduledOn;
            City = gameDetails.City;
            Country = gameDetails.Country;
            WeatherCondition = gameDetails.WeatherCondition;
            Temperature = gameDetails.Temperature;
            Venue = gameDetails.Venue;

            var placeTimeDateString = $"{FormatDate(localScheduledOn)}, {Resources.ReportHeaderStartTime}: {FormatTime(localScheduledOn)}";

            // Gives the date, the start-time label and the time, followed by City, Venue and
            // Country. Blank or whitespace parts are dropped, so the string has no empty ", , "
            // gaps.
            CompetitionPlaceAndTime = string.Join(", ", new[]
            {
                placeTimeDateString,
                gameDetails.City,
                gameDetails.Venue,
                gameDetails.Country
            }.Where(s => !string.IsNullOrWhiteSpace(s)));
        }

        /// <summary>
        /// This setter and the other official setters below assign properties inherited from
        /// ReportModelBase.
        /// </summary>
        public void SetCommissioner(Official official)
        {
            Commissioner = official;
        }

        public void SetReferee(Official official)
        {
            Referee = official;
        }

        public void SetAssistantRefereeOne(Official official)
        {
            AssistantRefereeOne = official;
        }

        public void SetAssistantRefereeTwo(Official official)
        {
            AssistantRefereeTwo = official;
        }

        public void SetFourthOfficial(Official official)
        {
            FourthOfficial = official;
        }

        public void SetAlternateOfficial(Official official)
        {
            AlternateOfficial = official;
        }

        private void SetEmptyPeriodScore()
        {
            PeriodScores = string.Empty;
        }

        /// <summary>
        /// Gives the abbreviated weekday, a two-digit day, the abbreviated month and a four-digit
        /// year in Resources.Culture.
        /// </summary>
        private static string FormatDate(DateTime date)
        {
            return date.ToString("ddd dd MMM yyyy", Resources.Culture);
        }

        private static string FormatTime(DateTime date)
        {
            // "t" is the culture's short time pattern.
            return date.ToString("t", Resources.Culture);
        }

        /// <summary>
        /// Returns an empty string for null so that callers joining parts can filter it out.
        /// </summary>
        private static string FormatScore(Stats stats)
        {
            if (stats == null)
            {
                return string.Empty;
            }

            return $"{stats.TeamOneStats}-{stats.TeamTwoStats}";
        }

        private string FormatCompetitionDateAndPlace()
        {
            // With City "Oslo" and Country "Norway" this gives " at Oslo, Norway", using the
            // lowercased At text. With only a country it gives ", Norway", and with neither it
            // adds nothing after the date.
            var cityString = !string.IsNullOrWhiteSpace(City) ? " " + Resources.At.ToLower() + " " + City : string.Empty;
            var countryString = !string.IsNullOrWhiteSpace(Country) ? cityString + ", " + Country : cityString;
            // The date uses the current culture, not Resources.Culture.
            return ScheduledOnLocal.ToShortDateString() + countryString;
        }

        public string FormatTime()
        {
            // Short start time from the local schedule.
            return FormatTime(ScheduledOnLocal) ?? "";
        }

        public string FormatDateVenueCity()
        {
            // Gives the date, a space, then Venue and City joined by a comma, with blank ones
            // skipped. If both are blank, only the date and a trailing space remain.
            return ScheduledOnLocal.ToShortDateString() + " " + string.Join(", ", new[]
            {
                Venue,
                City
            }.Where(s => !string.IsNullOrWhiteSpace(s)));
        }

        public string FormatOfficials()
        {
            // Joins the full names from GameOfficials, inherited from the base class, skipping
            // blank names.
            return string.Join(", ", GameOfficials.Select(p => p.FullName).Where(n => !string.IsNullOrWhiteSpace(n)));
        }
    }
}
