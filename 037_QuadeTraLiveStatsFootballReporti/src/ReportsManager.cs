/*
 * Coordinates PDF report creation and printing for a fixture. Each public Generate…Pdf method
 * passes a creation lambda to GenerateReport, which times the call under a metric tagged with the
 * fixture id and report type. The method then raises ReportGenerated with the report's name and
 * bytes. DoQuickPrint reads the fixture's quick-print settings from the print manager, builds the
 * configured report or reports, and sends each one's bytes to quick print without raising the
 * event. Report content comes from the IReportCreator, and the class keeps no state beyond its two
 * collaborators and the event's subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.ReportingService.Reports;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public sealed class ReportsManager
    {
        private readonly IReportCreator _reportCreator;
        private readonly IPrintManager _printManager;

        /// <summary>
        /// Raised only by the Generate…Pdf methods, after the report has been built; handlers
        /// receive the fixture id, report name and PDF bytes. Quick printing does not raise it.
        /// </summary>
        public event EventHandler<ReportGeneratedEventArgs> ReportGenerated;

        public ReportsManager(IReportCreator reportCreator, IPrintManager printManager)
        {
            _reportCreator = reportCreator;
            _printManager = printManager;
        }

        /// <summary>
        /// Passes straight through to the report creator; nothing in this class calls it or depends
        /// on it having run.
        /// </summary>
        public void PreLoadTemplates()
        {
            _reportCreator.PreLoadTemplates();
        }

        /// <summary>
        /// Generation runs synchronously on the caller's thread; if the creator throws, the
        /// exception propagates and no event is raised.
        /// </summary>
        public void GenerateHalfTimePdf(string fixtureId, TimeSpan gameTime)
        {
            var halfTimeReport = GenerateReport(
                fixtureId, 
                ReportType.HalfTimeReport, 
                rc => rc.CreateHalfTimeReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, halfTimeReport);
        }

        public void GenerateFullTimePdf(string fixtureId, TimeSpan gameTime)
        {
            var fullTimeReport = GenerateReport(
                fixtureId, 
                ReportType.FullTimeReport, 
                rc => rc.CreateFullTimeReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, fullTimeReport);
        }

        public void GeneratePlayerTeamStatisticsPdf(string fixtureId, TimeSpan gameTime)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.PlayerTeamStatisticsReport,
                rc => rc.CreatePlayerTeamStatisticsReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, report);
        }

        public void GenerateTacticalLineUpPdf(string fixtureId)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.TacticalLineUp, 
                rc => rc.CreateTacticalLineUpReport(fixtureId));

            RaiseReportGenerated(fixtureId, report);
        }

        /// <summary>
        /// Builds the list for the one team given, whereas quick print of this type produces both
        /// teams' lists.
        /// </summary>
        public void GenerateSquadListPdf(string fixtureId, TeamId teamId)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.SquadListReport, 
                rc => rc.CreateSquadListReport(fixtureId, teamId));

            RaiseReportGenerated(fixtureId, report);
        }

        public void GenerateBoxScorePdf(string fixtureId, TimeSpan gameTime)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.BoxScoreReport, 
                rc => rc.CreateBoxScoreReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, report);
        }

        public void GeneratePlayByPlayPdf(string fixtureId)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.PlayByPlayReport, 
                rc => rc.CreatePlayByPlayReport(fixtureId));

            RaiseReportGenerated(fixtureId, report);
        }

        /// <summary>
        /// As with squad lists, only the requested team's roster is built here.
        /// </summary>
        public void GenerateGameRosterPdf(string fixtureId, TeamId teamId)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.GameRosterReport, 
                rc => rc.CreateGameRosterReport(fixtureId, teamId));

            RaiseReportGenerated(fixtureId, report);
        }

        public void GenerateShotChartPdf(string fixtureId, TimeSpan gameTime)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.ShotChart, 
                rc => rc.CreateShotChartReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, report);
        }

        public void GenerateGameBookPdf(string fixtureId, TimeSpan gameTime)
        {
            var report = GenerateReport(
                fixtureId, 
                ReportType.GameBook, 
                rc => rc.CreateGameBookReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, report);
        }

        /// <summary>
        /// Referee reports can be generated here but have no quick-print branch in
        /// CreateReportsForQuickPrint.
        /// </summary>
        public void GenerateRefereePdf(string fixtureId, TimeSpan gameTime)
        {
            var refereeReport = GenerateReport(
                fixtureId,
                ReportType.Referee,
                rc => rc.CreateRefereeReport(fixtureId, gameTime));

            RaiseReportGenerated(fixtureId, refereeReport);
        }

        /// <summary>
        /// Does nothing when the fixture has no print settings or its settings carry no quick-print
        /// entry, because the null-conditional read yields null in either case.
        /// </summary>
        public void DoQuickPrint(string fixtureId, TimeSpan gameTime)
        {
            var printSettings = _printManager.GetPrintSettings(fixtureId)?.QuickPrintSettings;
            if (printSettings == null)
            {
                // No quick print settings
                return;
            }

            // ToArray builds and times every report before any is sent to print. If building the
            // second team's report throws, the first is never printed either. An unsupported
            // report type also throws here, during enumeration.
            foreach (var report in CreateReportsForQuickPrint(fixtureId, printSettings.ReportType, gameTime).ToArray())
            {
                // Only the bytes go to quick print; the quick-print copy count is not passed from
                // this call.
                _printManager.QuickPrintPdf(fixtureId, report.Bytes);
            }
        }

        public void PrintReport(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided, PaperKind paperKind)
        {
            _printManager.PrintPdf(pdfBytes, printerName, numberOfCopies, twoSided, paperKind);
        }

        /// <summary>
        /// Returns null when the fixture has no stored settings, and otherwise only the default
        /// print settings, leaving out quick-print, header and footer data.
        /// </summary>
        public PrintSettings GetPrintSettings(string fixtureId)
        {
            return _printManager.GetPrintSettings(fixtureId)?.DefaultPrintSettings;
        }

        /// <summary>
        /// Every report is built through this method so each one gets a timing metric with the same
        /// two tags. The using block ends the timing whether the creator returns or throws, so the
        /// measured time covers creation only, not event raising or printing.
        /// </summary>
        private Report GenerateReport(string fixtureId, ReportType reportType, Func<IReportCreator, Report> create)
        {
            var props = new MetricContext
            {
                {"fixtureId", fixtureId},
                {"reportType", reportType.ToString()},
            };

            using (Instrument.BeginTiming("ReportGenerationTime", props))
            {
                return create(_reportCreator);
            }
        }

        /// <summary>
        /// The null-conditional invoke makes raising with no subscribers a no-op. The report must
        /// be non-null, since its Name and Bytes are read before invoking.
        /// </summary>
        private void RaiseReportGenerated(string fixtureId, Report report)
        {
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// An iterator, so nothing is created until the caller enumerates it. Types that apply per
        /// team yield two reports in the order TeamOne then TeamTwo. Each of those reports is timed
        /// on its own under the same report-type tag.
        /// </summary>
        private IEnumerable<Report> CreateReportsForQuickPrint(string fixtureId, ReportType reportType, TimeSpan gameTime)
        {
            switch (reportType)
            {
                case ReportType.HalfTimeReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType,
                        rc => rc.CreateHalfTimeReport(fixtureId, gameTime));
                    break;
                case ReportType.FullTimeReport:
                    yield return GenerateReport(
                        fixtureId, 
                        reportType, 
                        rc => rc.CreateFullTimeReport(fixtureId, gameTime));
                    break;
                case ReportType.PlayerTeamStatisticsReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreatePlayerTeamStatisticsReport(fixtureId, gameTime));
                    break;
                case ReportType.TacticalLineUp:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreateTacticalLineUpReport(fixtureId));
                    break;
                // Two reports for one quick-print request: the first team's squad list, then the
                // second's.
                case ReportType.SquadListReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreateSquadListReport(fixtureId, TeamId.TeamOne));
                    yield return GenerateReport(
                        fixtureId,
                        reportType,
                        rc => rc.CreateSquadListReport(fixtureId, TeamId.TeamTwo));
                    break;
                case ReportType.BoxScoreReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType,
                        rc => rc.CreateBoxScoreReport(fixtureId, gameTime));
                    break;
                case ReportType.PlayByPlayReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreatePlayByPlayReport(fixtureId));
                    break;
                // Like squad lists, game rosters yield one report per team, first team first.
                case ReportType.GameRosterReport:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreateGameRosterReport(fixtureId, TeamId.TeamOne));
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreateGameRosterReport(fixtureId, TeamId.TeamTwo));
                    break;
                case ReportType.ShotChart:
                    yield return GenerateReport(
                        fixtureId,
                        reportType, 
                        rc => rc.CreateShotChartReport(fixtureId, gameTime));
                    break;
                case ReportType.GameBook:
                    yield return GenerateReport(
                        fixtureId,
                        reportType,
                        rc => rc.CreateGameBookReport(fixtureId, gameTime));
                    break;
                // Any type without a case here, such as Referee, ends up at this branch. The
                // exception surfaces when the sequence is enumerated, not when the method is
                // called.
                default:
                    throw new InvalidOperationException($"Unknown report type encountered: {reportType}.");
            }
        }
    }
}
