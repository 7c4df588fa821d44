/*
 * Carries a game's descriptive setup for reports: number, competition, scheduled time with a
 * separate UTC offset, location, attendance and weather.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;

public sealed class GameDetails
{
    public int Number { get; init; }
    public string CompetitionName { get; init; }
    public DateTime ScheduledOn { get; init; }
    public TimeSpan TimeZoneOffsetFromUtc { get; init; }
    public string Country { get; init; }
    public string City { get; init; }
    public string Venue { get; init; }
    public string? Pitch { get; set; }
    public int Attendance { get; init; }
    public bool IsConferenceGame { get; set; }
    public WeatherCondition WeatherCondition { get; init; }
    /// <summary>
    /// Temperature may be null, unlike Attendance, which defaults to zero when unset.
    /// </summary>
    public int? Temperature { get; init; }
}
