/*
 * Holds the values shown in a report header and derives display text from them: dates, venue,
 * officials, and a label for the part of the game covered. The internal constructor copies a
 * GameDetailsModel, choosing home and away names from the team advantage flags and keeping the
 * regular and overtime period lengths privately. FormattedGameState tests the time range against a
 * fixed sequence of cases: full game, first half, second half, one whole period, game start to a
 * point, and otherwise both ends. When TimeRange or its end is missing, it measures from the first
 * period's start to the time given through SetLatestKnownGameTime.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Core;
using System.Linq;
using System.Globalization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ReportHeader
{
    public sealed class ReportHeaderModel : ReportModelBase
    {
        /// <summary>
        /// Regular and overtime period lengths, compared with a range's start time to tell whether
        /// the range begins at the start of a period.
        /// </summary>
        private readonly TimeSpan _periodLength;
        private readonly TimeSpan _overtimePeriodLength;
        /// <summary>
        /// Read only when TimeRange or its end is missing.
        /// </summary>
        private GameTime _lastKnownGameTime;
        public string ReportTypeName { get; }
        public DateTime ReportGenerationDate { get; }
        /// <summary>
        /// Abbreviated weekday, two-digit day, abbreviated month and four-digit year, then the
        /// short time pattern, both in Resources.Culture.
        /// </summary>
        public string FormattedGenerationDate => ReportGenerationDate.ToString("ddd dd MMM yyyy", Resources.Culture) + " " + ReportGenerationDate.ToString("t", Resources.Culture);
        public string? LogoImage { get; set; }
        public string? CompetitionName { get; set; }
        public string? Arena { get; set; }
        /// <summary>
        /// With an arena the text is a leading space, the date, a space and the arena; without one
        /// it is the date alone.
        /// </summary>
        public string? CompetitionPlaceAndTime => !string.IsNullOrEmpty(Arena) ? $" {FormattedDate} {Arena}" : FormattedDate;
        public DateTime GameDateUtc { get; set; }
        public TimeZoneInfo? TimeZone { get; set; }
        public DateTime GameDate => GameDateUtc.SpecifyTimeZone(TimeZone);
        /// <summary>
        /// The invariant culture keeps month/day/two-digit-year order whatever the report language.
        /// </summary>
        public string FormattedDate => GameDate.ToString("MM/dd/yy", CultureInfo.InvariantCulture);

        /// <summary>
        /// Twelve-hour clock with an AM/PM designator.
        /// </summary>
        public string FormattedStartTime => GameDate.ToString("hh:mm tt",CultureInfo.InvariantCulture) ?? "";
        public string? GameNumber { get; set; }
        public TimeSpan GameDuration { get; set; }
        /// <summary>
        /// Only the Hours and Minutes components are shown, so 1 h 45 min 30 s gives "01:45" and
        /// whole days are dropped.
        /// </summary>
        public string FormattedGameDuration => $"{GameDuration.Hours:D2}:{GameDuration.Minutes:D2}";

        public int Attendance { get; set; }
        public PersonModel? Referee { get; set; }
        public List<PersonModel> Umpires { get; set; }
        public PersonModel? Commissioner { get; set; }
        public string HomeTeamName { get; set; }
        public string Team1Code { get; set; }
        public string AwayTeamName { get; set; }
        public string Team2Code { get; set; }
        public MatchTimeRange? TimeRange { get; set; }
        public GenderDto Gender { get; set; }
        public int NumberOfPeriods { get; set; }
        public bool IsFinalized { get; set; }
        public Period LastConfirmedPeriod { get; set; }
        public bool IsSimpleBoxScore { get; set; }
        public string FormattedGameState
        {
            get  { return GetFormattedGameState();}
        }
        /// <summary>
        /// Sets only the type name and generation date. The period lengths stay TimeSpan.Zero, and
        /// everything else must come through the setters.
        /// </summary>
        public ReportHeaderModel(
            string reportTypeName,
            DateTime reportGenerationDate)
        {
            ReportTypeName = reportTypeName;
            ReportGenerationDate = reportGenerationDate;
        }
        internal ReportHeaderModel(GameDetailsModel model, bool isSimpleBoxScore = false)
        {
            ReportTypeName = model.ReportTypeName;
            ReportGenerationDate = model.ReportGenerationDate;
            CompetitionName = model.CompetitionName;
            // The venue becomes "stadium, city", or the stadium name alone when the city is null
            // or empty.
            Arena = string.IsNullOrEmpty(model.City) ? model.ArenaStadiumName : $"{model.ArenaStadiumName}, {model.City}";
            GameDateUtc = model.GameDate;
            TimeZone = model.TimeZoneOffset?.ToTimeZoneInfo();
            GameNumber = model.GameNumber;
            GameDuration = model.GameDuration;
            Attendance = model.Attendance;
            Referee = model.Referee;
            Umpires = model.Umpires;
            Commissioner = model.Commissioner;            
            // Team 1 is home when its advantage is Home or Unknown, otherwise team 2; the away
            // name likewise prefers team 2 when its advantage is Away or Unknown. With both flags
            // Unknown, team 1 is home and team 2 away.
            HomeTeamName = model.Team1Advantage.In(TeamAdvantageDto.Home, TeamAdvantageDto.Unknown) ? model.Team1Name : model.Team2Name;
            AwayTeamName = model.Team2Advantage.In(TeamAdvantageDto.Away, TeamAdvantageDto.Unknown) ? model.Team2Name : model.Team1Name;
            Team1Code = model.Team1Code;
            Team2Code = model.Team2Code;
            TimeRange = model.TimeRange;
            Gender = model.Gender;
            NumberOfPeriods = model.NumberOfPeriods;
            IsFinalized = model.IsFinalized;
            LastConfirmedPeriod = model.LastConfirmedPeriod;
            _periodLength = model.PeriodLength;
            _overtimePeriodLength = model.OvertimePeriodLength;
            IsSimpleBoxScore = isSimpleBoxScore;
        }
        /// <summary>
        /// Stores the latest game time for the fallback range built in GetFormattedGameState.
        /// </summary>
        internal void SetLatestKnownGameTime(GameTime gameTime)
        {
            _lastKnownGameTime = gameTime;
        }

        private string GetFormattedGameState()
        {
            // A range with an end is used as given; otherwise the label covers from the start of
            // the first regular period to the latest known time.
            var timeRange = TimeRange != null && TimeRange.To != null
                            ? TimeRange
                            : new MatchTimeRange
                            {
                                From = new PeriodTime(1, false, _periodLength),
                                To = _lastKnownGameTime.PeriodTime
                            };

            // Gives "Final" only for a finalized game whose range starts at full length in period
            // 1 and stops at zero in the last confirmed period.
            if (IsFinalized && timeRange.From.Period.Number == 1 && !timeRange.From.Period.IsOvertime
                            && timeRange.From.Time == _periodLength
                            && timeRange.To.Period == LastConfirmedPeriod
                            && timeRange.To.Time == TimeSpan.Zero)
            {
                return $"- Final";
            }

            // Integer division picks the half, so with 4 periods the range must end at zero in
            // period 2. The start is checked for period 1 but not for its clock.
            if (timeRange.To.Time == TimeSpan.Zero && NumberOfPeriods / 2 == timeRange.To.Period.Number
                                                   && timeRange.From.Period.Number == 1 && !timeRange.From.Period.IsOvertime && !timeRange.To.Period.IsOvertime)
            {
                return $"- First Half";
            }

            // With 4 periods this needs a start in period 3 and an end at zero in regular period
            // 4.
            if (timeRange.To.Time == TimeSpan.Zero && timeRange.To.Period.Number == NumberOfPeriods && !timeRange.To.Period.IsOvertime && timeRange.From.Period.Number == (NumberOfPeriods / 2) + 1)
            {
                return $"- Second Half";
            }

            // A single period run from full length to zero gives just that period's title.
            if (timeRange.From.Period == timeRange.To.Period && timeRange.To.Time == TimeSpan.Zero && IsRangeFromPeriodStart(timeRange.From))
            {
                return ToReportTitleString(timeRange.From);
            }

            if (timeRange.From.Period.Number == 1 && !timeRange.From.Period.IsOvertime && timeRange.From.Time == _periodLength)
            {
                // A non-zero minute or second, or a null end time (the lifted comparison is then
                // true), gives the "Period at mm:ss" text. An end exactly at zero falls through to
                // "End of".
                if (timeRange.To.Time?.Minutes != 0 || timeRange.To.Time?.Seconds != 0)
                    return $"- {timeRange.To.Period.Number}{timeRange.To.Period.Number.GetOrdinalIndicator()} {(timeRange.To.Period.IsOvertime ? "OT" : string.Empty)} Period at {GetFormattedPeriodTime(timeRange.To.Time)}";

                return $"- End of" +
                       $" {timeRange.To.Period.Number}{timeRange.To.Period.Number.GetOrdinalIndicator()} " +
                       (timeRange.To.Period.IsOvertime ? " OT" : " Period");
            }

            // Fallback that names both ends with their clocks, each title starting with "- ".
            return $"{ToReportTitleString(timeRange.From)} at {GetFormattedPeriodTime(timeRange.From.Time)} {ToReportTitleString(timeRange.To)} at {GetFormattedPeriodTime(timeRange.To.Time)}";
        }

        /// <summary>
        /// Shows minutes and seconds only, so any hour component is dropped; null gives an empty
        /// string.
        /// </summary>
        public static string GetFormattedPeriodTime(TimeSpan? time)
        {
            if (time == null) return string.Empty;
            return $"{time.Value.Minutes:D2}:{time.Value.Seconds:D2}";
        }

        /// <summary>
        /// Commissioner first, then referee, then umpires in list order, joined with ", ".
        /// </summary>
        public string GetOfficialsList()
        {
            var officialList = new List<string>();

            if (Commissioner != null)
                officialList.Add(Commissioner.GetDisplayName());

            if (Referee != null)
                officialList.Add(Referee.GetDisplayName());

            if(Umpires.Count > 0)
                officialList.AddRange(Umpires.Select(u => u.GetDisplayName()));

            return string.Join(", ", officialList);
        }
        /// <summary>
        /// Overtime periods are compared with the overtime length and others with the regular
        /// length. A null clock never counts as a period start.
        /// </summary>
        private bool IsRangeFromPeriodStart(PeriodTime periodTime)
        {
            var time = periodTime.Time;
            var periodLength = periodTime.Period.IsOvertime ? _overtimePeriodLength : _periodLength;

            if (time == null)
            {
                return false;
            }

            return time == periodLength;
        }

        private static string ToReportTitleString(PeriodTime periodTime)
        {
            // Number, its ordinal indicator and a space, then " OT" or " Period", so two spaces
            // precede the word.
            return $"- {periodTime.Period.Number}{periodTime.Period.Number.GetOrdinalIndicator()} " +
                   (periodTime.Period.IsOvertime ? " OT" : " Period");
        }
    }
}
