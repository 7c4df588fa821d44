/*
 * Pushes each report raised by ReportsManager to reporting hub clients. The constructor attaches
 * to ReportGenerated and Dispose detaches it. The handler combines the event's report bytes and
 * name with the fixture's stored print settings and the installed printer list into a
 * ReportViewModel. It then calls OnReportGenerated on clients with the fixture id and that model.
 */
using System;
using QuadeTra.LiveStats.Football.Hubs.Reporting;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.Hubs.Reporting
{
    public class ReportingHubBroadcaster : HubBroadcaster<ReportingHub, IReportingHubClient>, IDisposable
    {
        private readonly ReportsManager _reportsManager;
        private readonly IPrintersProvider _printersProvider;

        public ReportingHubBroadcaster(IHubContext<ReportingHub, IReportingHubClient> context, ReportsManager reportsManager, IPrintersProvider printersProvider)
            : base(context)
        {
            _printersProvider = printersProvider;
            _reportsManager = reportsManager;
            _reportsManager.ReportGenerated += ReportsManager_ReportGenerated;
        }

        private void ReportsManager_ReportGenerated(object sender, ReportGeneratedEventArgs e)
        {
            var fixtureId = e.FixtureId;
            var printSettings = _reportsManager.GetPrintSettings(fixtureId);
            // When GetPrintSettings returns null for the fixture, the model falls back to one
            // copy, no printer name and single-sided printing.
            var viewModel = new ReportViewModel
            {
                Data = e.ReportBytes,
                Name = e.ReportName,
                NumberOfCopies = printSettings?.NumberOfCopies ?? 1,
                PrinterName = printSettings?.PrinterName,
                TwoSided = printSettings?.TwoSided ?? false,
                AvailablePrinters = _printersProvider.GetInstalledPrinters()
            };
            CallOnClients(client => client.OnReportGenerated(fixtureId, viewModel));
        }

        public void Dispose()
        {
            _reportsManager.ReportGenerated -= ReportsManager_ReportGenerated;
        }
    }
}
