/*
 * Builds the football PDF reports for a fixture, each from its own generator. Every supported
 * public method asks the factory for a generator and hands it, with a report type and a resource
 * name, to CreateReport. CreateReport renders the body, header and footer HTML concurrently and
 * converts them to an A4 portrait PDF. All reports share one header template and one footer
 * template, and PreLoadTemplates loads only the generators' templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Reporting;
using FootballTeamId = QuadeTra.LiveStats.Football.Domain.Events.TeamId;
using PaperKind = QuadeTra.LiveStats.Reporting.PaperKind;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed partial class FootballReportCreator : IReportCreator
    {
        /// <summary>
        /// Shared by every report here; the report type and name passed with it are what tell the
        /// headers apart.
        /// </summary>
        private const string ReportHeaderTemplateName = "Reports.ReportHeader.ReportHeaderTemplate.cshtml";
        private const string ReportFooterTemplateName = "Reports.ReportFooter.ReportFooterTemplate.cshtml";

        private readonly IReportGeneratorFactory _generatorFactory;
        private readonly ReportHeaderFooterGenerator _headerFooterGenerator;
        private readonly IReportPdfGenerator _htmlPdfConverter;

        public FootballReportCreator(IReportGeneratorFactory generatorFactory, ReportHeaderFooterGenerator headerFooterGenerator, IReportPdfGenerator htmlPdfConverter)
        {
            _generatorFactory = generatorFactory;
            _headerFooterGenerator = headerFooterGenerator;
            _htmlPdfConverter = htmlPdfConverter;
        }

        public Report CreateFullTimeReport(string fixtureId, TimeSpan gameTime)
        {
            // gameTime goes only to the generator, since the header receives no game time; the
            // result of GetAvailableOfficials is passed along with it.
            var fullTimeReportGenerator = _generatorFactory.CreateFullTimeReportGenerator(gameTime, GetAvailableOfficials());
            return CreateReport(
                fixtureId,
                ReportType.FullTimeReport,
                Resources.FullTimeReport,
                fullTimeReportGenerator);
        }

        public Report CreateHalfTimeReport(string fixtureId, TimeSpan gameTime)
        {
            var halfTimeReportGenerator = _generatorFactory.CreateHalfTimeReportGenerator(gameTime, GetAvailableOfficials());
            return CreateReport(
                fixtureId,
                ReportType.HalfTimeReport,
                Resources.HalfTimeReport,
                halfTimeReportGenerator);
        }

        public Report CreatePlayerTeamStatisticsReport(string fixtureId, TimeSpan gameTime)
        {
            var playerTeamStatisticsReportGenerator = _generatorFactory.CreatePlayerTeamStatisticsReportGenerator(gameTime, GetAvailableOfficials());
            return CreateReport(
                fixtureId,
                ReportType.PlayerTeamStatisticsReport,
                Resources.PlayerTeamStatisticsReport,
                playerTeamStatisticsReportGenerator);
        }

        public Report CreateTacticalLineUpReport(string fixtureId)
        {
            var tacticalLineUpReportGenerator = _generatorFactory.CreateTacticalLineUpReportGenerator(GetAvailableOfficials());
            return CreateReport(
                fixtureId,
                ReportType.TacticalLineUp,
                Resources.TacticalReport,
                tacticalLineUpReportGenerator);
        }

        public Report CreateSquadListReport(string fixtureId, FootballTeamId teamId)
        {
            var squadListReportGenerator = _generatorFactory.CreateSquadListReportGenerator(teamId);
            return CreateReport(
                fixtureId,
                ReportType.SquadListReport,
                Resources.SquadListReport,
                squadListReportGenerator);
        }

        public Report CreateBoxScoreReport(string fixtureId, TimeSpan gameTime)
        {
            throw new NotImplementedException("No box score for football");
        }

        public Report CreatePlayByPlayReport(string fixtureId)
        {
            throw new NotImplementedException("No play by play for football");
        }

        /// <summary>
        /// Uses the Altavan game roster report type and name even in this creator.
        /// </summary>
        public Report CreateGameRosterReport(string fixtureId, FootballTeamId teamId)
        {
            var altavanGameRosterReportGenerator = _generatorFactory.CreateGameRosterReportGenerator(teamId);
            return CreateReport(
                fixtureId,
                ReportType.GameRosterReport,
                Resources.AltavanGameRosterReport,
                altavanGameRosterReportGenerator);
        }

        public Report CreateShotChartReport(string fixtureId, TimeSpan gameTime)
        {
            // gameTime is not used by this method, and the shot chart generator takes no
            // arguments.
            var shotChartReportGenerator = _generatorFactory.CreateShotChartReportGenerator();
            return CreateReport(
                fixtureId,
                ReportType.ShotChart,
                Resources.ShotChartReport,
                shotChartReportGenerator);
        }

        public Report CreateGameBookReport(string fixtureId, TimeSpan gameTime)
        {
            throw new NotImplementedException("No game book for football");
        }

        public Report CreateRefereeReport(string fixtureId, TimeSpan gameTime)
        {
            var refereeReportGenerator = _generatorFactory.CreateRefereeReportGenerator(gameTime, GetAvailableOfficials());
            return CreateReport(
                fixtureId,
                ReportType.Referee,
                Resources.RefereeReport,
                refereeReportGenerator);
        }

        public void PreLoadTemplates()
        {
            // ToArray builds all the generators before the first preload, and unlike report
            // creation this does not load the header or footer templates.
            foreach (var generator in CreateGeneratorsToPreLoad().ToArray())
            {
                generator.PreLoadTemplate();
            }
        }

        private Report CreateReport(string fixtureId, ReportType reportType, string reportName, ReportGeneratorBase generator)
        {
            // The three HTML parts are started before any is awaited so they render in parallel,
            // and WaitAll rethrows any failure, wrapped in an AggregateException, before PDF
            // conversion.
            var reportHtmlTask = generator.GenerateReportHtml(fixtureId);
            // The header is stamped with DateTime.Now, the local time of the request, along with
            // the report's type and name.
            var headerHtmlTask = _headerFooterGenerator.GenerateReportHeaderHtml(fixtureId, reportType, reportName, DateTime.Now, ReportHeaderTemplateName);
            var footerHtmlTask = _headerFooterGenerator.GenerateReportFooterHtml(fixtureId, ReportFooterTemplateName);
            Task.WaitAll(reportHtmlTask, headerHtmlTask, footerHtmlTask);

            // The page layout is fixed here, so every report from this creator is A4 portrait.
            var byteArray = _htmlPdfConverter.GeneratePdfReport(
                headerHtmlTask.Result,
                footerHtmlTask.Result,
                reportHtmlTask.Result,
                PageOrientation.Portrait,
                PaperKind.A4);
            // The Report carries the same type and name that were written into its header.
            return new Report(reportType, reportName, byteArray);
        }

        private IEnumerable<ReportGeneratorBase> CreateGeneratorsToPreLoad()
        {
            // Each generator is built with zero game time, or with team two for the squad list, so
            // that its template can be preloaded; the game roster generator is not in this list.
            yield return _generatorFactory.CreateHalfTimeReportGenerator(TimeSpan.Zero, GetAvailableOfficials());
            yield return _generatorFactory.CreateFullTimeReportGenerator(TimeSpan.Zero, GetAvailableOfficials());
            yield return _generatorFactory.CreateShotChartReportGenerator();
            yield return _generatorFactory.CreatePlayerTeamStatisticsReportGenerator(TimeSpan.Zero, GetAvailableOfficials());
            yield return _generatorFactory.CreateTacticalLineUpReportGenerator(GetAvailableOfficials());
            yield return _generatorFactory.CreateSquadListReportGenerator(FootballTeamId.TeamTwo);
            yield return _generatorFactory.CreateRefereeReportGenerator(TimeSpan.Zero, GetAvailableOfficials());
        }
    }
}
