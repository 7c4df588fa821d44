/*
 * Declares two contracts for report production. IReportCreator returns finished Report objects for
 * a fixture id, and IReportGeneratorFactory supplies the generator types for each report kind.
 * Reports whose creator method takes a TimeSpan receive the game time. The squad list and game
 * roster are chosen per team, and the tactical line-up and play-by-play need only the fixture.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.FullTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.HalfTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanBoxScoreReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanGameRosterReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.PlayerTeamStatisticsReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.RefereeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.SquadListReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.TacticalLineUpReport;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public interface IReportCreator
    {
        /// <summary>
        /// Every creator method is keyed by the fixture id string; TeamId selects one side for the
        /// squad list and roster.
        /// </summary>
        Report CreateFullTimeReport(string fixtureId, TimeSpan gameTime);
        Report CreateHalfTimeReport(string fixtureId, TimeSpan gameTime);
        Report CreatePlayerTeamStatisticsReport(string fixtureId, TimeSpan gameTime);
        Report CreateTacticalLineUpReport(string fixtureId);
        Report CreateSquadListReport(string fixtureId, TeamId teamId);
        Report CreateBoxScoreReport(string fixtureId, TimeSpan gameTime);
        Report CreatePlayByPlayReport(string fixtureId);
        Report CreateGameRosterReport(string fixtureId, TeamId teamId);
        Report CreateShotChartReport(string fixtureId, TimeSpan gameTime);
        /// <summary>
        /// The factory below declares no game-book generator, so this report has no single matching
        /// factory method.
        /// </summary>
        Report CreateGameBookReport(string fixtureId, TimeSpan gameTime);
        Report CreateRefereeReport(string fixtureId, TimeSpan gameTime);

        /// <summary>
        /// Takes no fixture and returns nothing, so it can be called ahead of any report request.
        /// </summary>
        void PreLoadTemplates();
    }

    /// <summary>
    /// Builds one generator per report kind. Clock-based generators take the current game time. The
    /// available officials list limits which officials a report can show. ALTAVAN box score and
    /// play-by-play take report settings instead.
    /// </summary>
    public interface IReportGeneratorFactory      
    {
        FullTimeReportGenerator CreateFullTimeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials);
        HalfTimeReportGenerator CreateHalfTimeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials);
        PlayerTeamStatisticsReportGenerator CreatePlayerTeamStatisticsReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials);
        TacticalLineUpReportGenerator CreateTacticalLineUpReportGenerator(OfficialType[] availableOfficials);
        /// <summary>
        /// Squad list and game roster generators are bound to one team rather than to a clock or
        /// officials.
        /// </summary>
        SquadListReportGenerator CreateSquadListReportGenerator(TeamId teamId);

        AltavanBoxScoreReportGenerator CreateBoxScoreReportGenerator(ReportSettings reportSettings);
        AltavanPlayByPlayReportGenerator CreatePlayByPlayReportGenerator(ReportSettings reportSettings);
        AltavanGameRosterReportGenerator CreateGameRosterReportGenerator(TeamId teamId);
        /// <summary>
        /// The shot chart generator takes no arguments here, though CreateShotChartReport receives
        /// a game time.
        /// </summary>
        ShotChartReportGenerator CreateShotChartReportGenerator();
        RefereeReportGenerator CreateRefereeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials);
    }
}
