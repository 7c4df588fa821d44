/*
 * SignalR hub that lets clients build a fixture's scoresheet PDF and then save or print it.
 * GenerateScoresheetReport gets the PDF from the report service and adds the fixture's default
 * print settings and the installed printers. It hands the resulting Report to the report notifier
 * instead of returning it. The client can then send that Report back to SaveReport or PrintReport.
 * Each method logs any exception and rethrows it as a HubHelper.Failure with a localized message.
 */
using QuadeTra.eScoresheet.Volleyball.Reporting.Printing;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Reporting;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Reporting
{
    public class ReportingHub : Hub<IReportingHubClient>
    {
        private readonly IPrintersProvider _printersProvider;
        private readonly IPrintManager _printManager;
        private readonly IReportNotifier _reportNotifier;
        private readonly ILogger<ReportingHub> _logger;
        private readonly IReportService _reportService;

        public ReportingHub(
            ILogger<ReportingHub> logger,
            IReportService reportService,
            IReportNotifier reportNotifier,
            IPrintManager printManager,
            IPrintersProvider printersProvider)
        {
            _logger = logger;
            _reportService = reportService;
            _reportNotifier = reportNotifier;
            _printManager = printManager;
            _printersProvider = printersProvider;
        }

        /// <summary>
        /// The caller gets only completion or failure; the generated report itself reaches clients
        /// through _reportNotifier.
        /// </summary>
        public async Task GenerateScoresheetReport(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                var report = await _reportService.CreateScoresheetPdf(fixtureId);

                var printSettings = _printManager
                    .GetReportingSettings(fixtureId)
                    .DefaultPrintSettings;

                // The Report holds both the PDF bytes and the print defaults, so when it is sent
                // back, PrintReport gets its printer, copy count and two-sided flag from it.
                var response = new Report
                {
                    Name = report.Name,
                    Data = report.Bytes,
                    NumberOfCopies = printSettings.NumberOfCopies,
                    PrinterName = printSettings.PrinterName,
                    TwoSided = printSettings.TwoSided,
                    AvailablePrinters = _printersProvider.GetInstalledPrinters()
                };

                _reportNotifier.NotifyReportGenerated(fixtureId, response);
            }
            catch (Exception exc)
            {
                // Failures from the PDF build, the settings lookup, printer enumeration or the
                // notification all end up as the same generic message.
                _logger.LogError(exc, "Error when generating report.");
                throw HubHelper.Failure(UiResources.Error_generating_report);
            }
        }

        public async Task<string> SaveReport(RequestMetadata requestMetadata, Report report)
        {
            try
            {
                // Awaiting inside the try means asynchronous failures of the save are caught too;
                // the returned string is whatever the service yields.
                return await _reportService.SaveReport(report.Data, report.Name);
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "Error when saving report.");
                throw HubHelper.Failure(UiResources.ReportingHub_SaveReport_Error_saving_to_file);
            }
        }

        public void PrintReport(RequestMetadata requestMetadata, Report report)
        {
            try
            {
                // The print options used are the ones in the client's Report, not the stored
                // settings.
                _reportService.PrintReport(report.Data, report.PrinterName, report.NumberOfCopies, report.TwoSided);
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "Error when printing report.");
                throw HubHelper.Failure(UiResources.ReportingHub_PrintReport_Error_printing_report);
            }
        }
    }
}
