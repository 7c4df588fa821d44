/*
 * Holds the header data shown on reports. The constructor copies it from a GameDetailsModel, and
 * the computed properties turn it into display strings using Resources.Culture. Every date string
 * derives from GameDateUtc passed through SpecifyTimeZone with TimeZone. TimeZone has a public
 * setter, so a generator can replace it after construction and change those strings. PeriodScores
 * begins as null and is built up as text by AddPeriodScore or SetPeriodScores.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;

public sealed class ReportHeaderModel : ReportModelBase
{
    // Game report details
    public string ReportTypeName { get; }

    public DateTime ReportGenerationDate { get; }

    /// <summary>
    /// Writes the abbreviated day name, two-digit day, abbreviated month and four-digit year, then
    /// the culture's short time pattern ("t").
    /// </summary>
    public string FormattedGenerationDate =>
        ReportGenerationDate.ToString("ddd dd MMM yyyy", Resources.Culture) + " "
        + ReportGenerationDate.ToString("t", Resources.Culture);

    // Game info
    public string? LogoImage { get; set; }

    // Competition info
    public string CompetitionName { get; }
    public string ArenaStadiumName { get; }

    public string ArenaCity { get; }

    /// <summary>
    /// When the arena name is null or empty, only the date and start time are shown, with no
    /// leading comma.
    /// </summary>
    public string CompetitionPlaceAndTime =>
        string.IsNullOrEmpty(ArenaStadiumName)
            ? FormattedDateAndStartTime
            : ArenaStadiumName + ", " + FormattedDateAndStartTime;

    public DateTime GameDateUtc { get; set; }
    public TimeZoneInfo? TimeZone { get; set; }

    /// <summary>
    /// TimeZone is read on each access, so both the date and the start time follow its current
    /// value.
    /// </summary>
    public DateTime GameDate => GameDateUtc.SpecifyTimeZone(TimeZone);

    public string FormattedDateAndStartTime => $"{FormattedDate} {Resources.ReportHeaderStartTime}: {FormattedStartTime}";

    public string FormattedDate => GameDate
            .ToString("ddd dd MMM yyyy", Resources.Culture) ?? "";

    public string FormattedStartTime => GameDate
        .ToString("t", Resources.Culture) ?? "";

    public string GameNumber { get; }
    public TimeSpan GameDuration { get; }

    /// <summary>
    /// Only the Hours and Minutes components are used, each padded to two digits. A duration of 2
    /// hours 5 minutes gives "02:05".
    /// </summary>
    public string FormattedGameDuration
    {
        get
        {
            var hours = GameDuration.Hours.ToString().PadLeft(2, '0');
            var minutes = GameDuration.Minutes.ToString().PadLeft(2, '0');

            return hours + ":" + minutes;
        }
    }

    public int Attendance { get; }

    // Official info
    public PersonModel Referee { get; }
    public List<PersonModel> Umpires { get; }
    public PersonModel Commissioner { get; }
    public PersonModel TechnicalDelegate { get; }

    // Team 1 details
    public string Team1Code { get; }
    public string Team1Name { get; }
    public int Team1Score { get; set; }

    // Team 2 details
    public string Team2Code { get; }
    public string Team2Name { get; }
    public int Team2Score { get; set; }
    public string? PeriodScores { get; private set; } = null;

    public bool ShowCommissionerAndTechnicalDelegate { get; set; }
    public List<ScoreWithPeriod>? IntervalScoring { get; set; }
    public int IntervalInMinutes { get; set; }

    public string FlsGameNumber { get; }

    public bool ShowGameId { get; set; }

    internal ReportHeaderModel(GameDetailsModel model)
    {
        ReportTypeName = model.ReportTypeName;
        ReportGenerationDate = model.ReportGenerationDate;

        // Competition info
        CompetitionName = model.CompetitionName;
        ArenaStadiumName = model.ArenaStadiumName;
        ArenaCity = model.City;

        GameDateUtc = model.GameDate;
        // TimeZoneOffset is optional. Without it, TimeZone stays null and SpecifyTimeZone receives
        // a null zone.
        TimeZone = model.TimeZoneOffset?.ToTimeZoneInfo();
        GameNumber = model.GameNumber;
        GameDuration = model.GameDuration;
        Attendance = model.Attendance;

        Referee = model.Referee;
        Umpires = model.Umpires;
        Commissioner = model.Commissioner;
        TechnicalDelegate = model.TechnicalDelegate;

        Team1Code = model.Team1Code;
        Team1Name = model.Team1Name;
        Team2Code = model.Team2Code;
        Team2Name = model.Team2Name;

        FlsGameNumber = model.FlsGameNumber;
    }

    /// <summary>
    /// The first call writes "18-20". Each later call appends ", " and the next pair, so 18-20 then
    /// 22-15 gives "18-20, 22-15". Nothing resets the string, so calling SetPeriodScores twice
    /// appends every pair twice.
    /// </summary>
    public void AddPeriodScore(int team1Score, int team2Score) =>
        PeriodScores = string.IsNullOrEmpty(PeriodScores)
            ? $"{team1Score}-{team2Score}"
            : $"{PeriodScores}, {team1Score}-{team2Score}";

    public void SetPeriodScores(IEnumerable<ScoreWithPeriod> scores)
    {
        foreach (var s in scores)
        {
            AddPeriodScore(s.Team1Score, s.Team2Score);
        }
    }
}
