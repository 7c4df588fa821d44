/*
 * Private static lists for the international configuration; every call returns a new array. The
 * two report lists are kept in step by hand, as quick print is written out separately rather than
 * derived from the available reports.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

/// <summary>
/// The international lists: the reports FootballReportCreator makes, the card reasons the booking
/// validation accepts for international games, and every official seat.
/// </summary>
public static partial class InternationalFixtureConfiguration
{
    /// <summary>
    /// Eight reports, the last being the referee report that quick print leaves out; a report added
    /// here must also be added below to appear in quick print.
    /// </summary>
    private static ReportType[] GetAvailableReports() =>
        new[]
        {
            ReportType.FullTimeReport, ReportType.HalfTimeReport, ReportType.PlayerTeamStatisticsReport, ReportType.TacticalLineUp,
            ReportType.SquadListReport, ReportType.GameRosterReport, ReportType.ShotChart, ReportType.Referee
        };

    /// <summary>
    /// Quick print makes every available report but the referee report.
    /// </summary>
    private static ReportType[] GetQuickPrintReports() =>
        new[]
        {
            ReportType.FullTimeReport, ReportType.HalfTimeReport, ReportType.PlayerTeamStatisticsReport, ReportType.TacticalLineUp,
            ReportType.SquadListReport, ReportType.GameRosterReport, ReportType.ShotChart
        };

    /// <summary>
    /// Six seats, including the fourth official.
    /// </summary>
    private static OfficialType[] GetAvailableOfficialTypes() =>
        new[]
        {
            OfficialType.Referee, OfficialType.AssistantReferee1, OfficialType.AssistantReferee2, OfficialType.FourthOfficial,
            OfficialType.MatchCommissioner, OfficialType.AlternateOfficial
        };

    /// <summary>
    /// Eight yellow reasons; Unsporting and SeriousFoulPlay also appear in the red list, while
    /// PersistentInfringement is yellow only here, unlike ALTAVAN, where it is allowed for both
    /// colours.
    /// </summary>
    private static BookingReason[] GetAvailableYellowCardReasons() =>
        new[]
        {
            BookingReason.PersistentInfringement, BookingReason.Unsporting, BookingReason.SeriousFoulPlay, BookingReason.Dissent,
            BookingReason.TimeWasting, BookingReason.FailToRespectDistance, BookingReason.ReenterField, BookingReason.LeaveField
        };

    /// <summary>
    /// Seven red reasons; DeniedGoalscoringChance and Spitting are accepted only as red.
    /// </summary>
    private static BookingReason[] GetAvailableRedCardReasons() =>
        new[]
        {
            BookingReason.RefereeAssault, BookingReason.ViolentConduct, BookingReason.Unsporting, BookingReason.DeniedGoalscoringChance,
            BookingReason.SeriousFoulPlay, BookingReason.Spitting, BookingReason.AbusiveLanguage
        };
}
