/*
 * Pushes each report that ReportsManager produces to the clients following that fixture. It
 * subscribes to ReportGenerated in the constructor and unsubscribes in Dispose. For each event it
 * combines the report bytes and name with the fixture's print settings and the list of installed
 * printers into one ReportViewModel. That model is then sent through CallOnClients.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    public class ReportingHubBroadcaster : HubBroadcaster<ReportingHub, IReportingHubClient>
    {
        private readonly ReportsManager manager;
        private readonly IPrintersProvider printersProvider;
        
        public ReportingHubBroadcaster(GameManager gameManager, ReportsManager manager, IPrintersProvider printersProvider)  : base(gameManager)
        {
            this.manager = manager;
            this.printersProvider = printersProvider;
            // Subscribing here keeps this broadcaster reachable from the manager until Dispose
            // removes the handler.
            manager.ReportGenerated += ManagerOnReportGenerated;
        }
        
        private void ManagerOnReportGenerated(object sender, ReportGeneratedEventArgs @event)
        {
            var fixtureId = @event.FixtureId;
            // Print settings may be null. The defaults are then one copy, no printer name and
            // one-sided printing.
            var printSettings = manager.GetPrintSettings(fixtureId);

            var viewModel = new ReportViewModel
            {
                Data = @event.ReportBytes,
                Name = @event.ReportName,
                NumberOfCopies = printSettings?.NumberOfCopies ?? 1,
                PrinterName = printSettings?.PrinterName,
                TwoSided = printSettings?.TwoSided ?? false,
                AvailablePrinters = printersProvider.GetInstalledPrinters()
            };

            // The same view-model instance is sent to every client selected for this fixture id.
            CallOnClients(fixtureId, client =>
            {
                client.OnReportGenerated(fixtureId, viewModel);
            });
        }

        public void Dispose()
        {
            manager.ReportGenerated -= ManagerOnReportGenerated;
        }
    }
}
