/*
 * Private static lists for the ALTAVAN configuration; each call builds a fresh array, so a caller
 * that changes one cannot alter later results. Because they are private, only the class's other
 * members read them.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

/// <summary>
/// The ALTAVAN lists: the reports AltavanReportCreator makes, the card reasons the booking
/// validation accepts for ALTAVAN games, and the officials the ALTAVAN publishing knows (no fourth
/// official).
/// </summary>
public static partial class AltavanFixtureConfiguration
{
    private static ReportType[] GetAvailableReports() =>
        new[]
        {
            ReportType.BoxScoreReport, ReportType.PlayByPlayReport, ReportType.GameBook, ReportType.PlayerTeamStatisticsReport,
            ReportType.TacticalLineUp, ReportType.SquadListReport, ReportType.GameRosterReport, ReportType.ShotChart
        };

    /// <summary>
    /// Quick print reuses the full report list, so adding a report to GetAvailableReports also adds
    /// it to quick print.
    /// </summary>
    private static ReportType[] GetQuickPrintReports() => GetAvailableReports();

    /// <summary>
    /// Five official seats.
    /// </summary>
    private static OfficialType[] GetAvailableOfficialTypes() =>
        new[]
        {
            OfficialType.Referee, OfficialType.AssistantReferee1, OfficialType.AssistantReferee2, OfficialType.AlternateOfficial,
            OfficialType.MatchCommissioner
        };

    /// <summary>
    /// Three yellow reasons, each of which is also in the red list below.
    /// </summary>
    private static BookingReason[] GetAvailableYellowCardReasons() =>
        new[] { BookingReason.PersistentInfringement, BookingReason.SeriousFoulPlay, BookingReason.Unsporting };

    /// <summary>
    /// Seven red reasons, including Fighting, which the international list does not have.
    /// </summary>
    private static BookingReason[] GetAvailableRedCardReasons() =>
        new[]
        {
            BookingReason.Fighting, BookingReason.ViolentConduct, BookingReason.PersistentInfringement, BookingReason.Unsporting,
            BookingReason.SeriousFoulPlay, BookingReason.AbusiveLanguage, BookingReason.RefereeAssault
        };
}
