/*
 * Serves report generation, printing and saving to SignalR clients on top of ReportsManager. Each
 * Generate…Report method wraps one ReportsManager call in GenerateReport, which runs it as a
 * separate task and turns failures into the hub failure exception. Game times arrive as integer
 * milliseconds and are converted with the Milliseconds() extension. Printing and saving work on a
 * ReportViewModel sent back by the client, with the paper kind taken from the fixture
 * configuration.
 */
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Football.Hubs.Reporting
{
    public sealed class ReportingHub : Hub<IReportingHubClient>
    {
        static readonly ILogger _logger = LoggerManager.GetLogger<ReportingHub>();

        private readonly ReportsManager _reportsManager;
        private readonly IReportFileWriter _reportFileWriter;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// Supplies DefaultReportPaperKind for PrintReport, so every report printed through this
        /// hub uses this one setting rather than a per-report value.
        /// </summary>
        private readonly FixtureConfiguration _fixtureConfiguration;

        public ReportingHub(
            ReportsManager reportsManager, 
            IReportFileWriter reportFileWriter,
            IPrintManager printManager,
            FixtureConfiguration fixtureConfiguration)
        {
            _reportsManager = reportsManager;
            _reportFileWriter = reportFileWriter;
            _printManager = printManager;
            _fixtureConfiguration = fixtureConfiguration;
        }

        /// <summary>
        /// For example, a gameTimeMilliseconds of 2700000 is passed on through Milliseconds() as
        /// 2,700,000 ms, i.e. 45 minutes.
        /// </summary>
        public async Task GenerateHalfTimeReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateHalfTimePdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GenerateFullTimeReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateFullTimePdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GeneratePlayerStatisticsReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GeneratePlayerTeamStatisticsPdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GenerateTacticalLineUpReport(RequestMetadata requestMetadata, string fixtureId)
        {
            await GenerateReport(() => _reportsManager.GenerateTacticalLineUpPdf(fixtureId));
        }

        public async Task GenerateSquadListReport(RequestMetadata requestMetadata, string fixtureId, TeamId teamId)
        {
            // The client's TeamId is mapped through EventTranslator.Translate into the type the
            // reports manager expects before the call.
            await GenerateReport(() => _reportsManager.GenerateSquadListPdf(fixtureId, EventTranslator.Translate(teamId)));
        }

        public async Task GenerateBoxScoreReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateBoxScorePdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GeneratePlayByPlayReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GeneratePlayByPlayPdf(fixtureId));
        }

        public async Task GenerateGameRosterReport(RequestMetadata requestMetadata, string fixtureId, TeamId teamId)
        {
            await GenerateReport(() => _reportsManager.GenerateGameRosterPdf(fixtureId, EventTranslator.Translate(teamId)));
        }

        public async Task GenerateShotChartReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateShotChartPdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GenerateGameBookReport(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateGameBookPdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        public async Task GenerateRefereeReport(RequestMetadata _, string fixtureId, int gameTimeMilliseconds)
        {
            await GenerateReport(() => _reportsManager.GenerateRefereePdf(fixtureId, gameTimeMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// Runs synchronously within the hub call, unlike the Generate methods, and reports
        /// failures with the same print-error message as PrintReport.
        /// </summary>
        public void DoQuickPrint(RequestMetadata requestMetadata, string fixtureId, int gameTimeMilliseconds)
        {
            try
            {
                _reportsManager.DoQuickPrint(fixtureId, gameTimeMilliseconds.Milliseconds());
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "Error doing quick print");
                throw HubHelper.Failure(Properties.Resources.ReportingHub_PrintReport_Error_printing_report, ex);
            }
        }
        public void PrintReport(RequestMetadata requestMetadata, ReportViewModel report)
        {
            try
            {
                // Printer name, copy count and duplex choice all come from the client's view
                // model, alongside the report data itself.
                _reportsManager.PrintReport(report.Data, report.PrinterName, report.NumberOfCopies, report.TwoSided, _fixtureConfiguration.DefaultReportPaperKind);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error printing report");
                throw HubHelper.Failure(Properties.Resources.ReportingHub_PrintReport_Error_printing_report, ex);
            }
        }

        public string SaveReport(RequestMetadata requestMetadata, ReportViewModel report)
        {
            try
            {
                // Whatever WriteToFile returns goes straight back to the client; the report name
                // from the view model is handed to the writer with the data.
                return _reportFileWriter.WriteToFile(report.Data, report.Name);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error saving report");
                throw HubHelper.Failure(Properties.Resources.ReportingHub_SaveReport_Error_saving_report_to_file, ex);
            }
        }

        public FixturePrintAndReportSettings GetFixturePrintAndReportSettings(RequestMetadata requestMetadata, string fixtureId)
        {
            // There is no try/catch here, so errors from GetPrintSettings reach the client without
            // the logging and localized message the other methods add.
            return _printManager.GetPrintSettings(fixtureId);
        }

        /// <summary>
        /// Runs the work through Task.Factory.StartNew, so the hub method awaits a separate task;
        /// the exception thrown in the catch faults that task, and the awaiting Generate…Report
        /// method rethrows it to the client.
        /// </summary>
        private static Task GenerateReport(Action generate)
        {
            return Task.Factory.StartNew(() =>
                {
                    try
                    {
                        generate();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Error generating report");
                        // Logs the original exception, then wraps it with a localized generic
                        // message, so every report type fails the same way for the client.
                        throw HubHelper.Failure(Properties.Resources.ReportingHub_GenerateReport_Error_generating_report, ex);
                    }
                });

        }
    }
}
