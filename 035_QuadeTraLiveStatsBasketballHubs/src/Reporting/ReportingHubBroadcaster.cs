/*
 * Pushes reporting events to hub clients through the base class's CallOnClients. The constructor
 * subscribes to the reports manager's report-generated event and to the storage service's
 * state-change event. Each handler builds a client payload and forwards it to clients. Dispose
 * detaches both handlers.
 */
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ReportingStorage.Extensions;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	public class ReportingHubBroadcaster : HubBroadcaster<ReportingHub, IReportingHubClient>
	{
		private readonly ReportsManager _manager;
		private readonly QuadeTra.LiveStats.Reporting.IPrintersProvider _printersProvider;
		private readonly IReportsStorageStateService _reportsStorageStateService;

		public ReportingHubBroadcaster(IHubContext<ReportingHub, IReportingHubClient> context, ReportsManager manager, QuadeTra.LiveStats.Reporting.IPrintersProvider printersProvider, IReportsStorageStateService reportsStorageStateService) : base(context)
		{
			_manager = manager;
			_printersProvider = printersProvider;
			_reportsStorageStateService = reportsStorageStateService;
			_reportsStorageStateService.StorageStateChanged += HandleReportPublishStatusChanged;
			_manager.ReportGenerated += ManagerOnReportGenerated;
		}

		private void HandleReportPublishStatusChanged(object sender, ReportStorageStateEventArgs e)
		{
			CallOnClients(c => c.OnReportPublishStatusChanged(e.ToHubsReportStorageStatus()));
		}

		private void ManagerOnReportGenerated(object sender, QuadeTra.LiveStats.Reporting.ReportGeneratedEventArgs @event)
		{
			// Print settings are looked up per fixture and may be null; in that case the report
			// goes out as one single-sided copy with no printer name.
			var printSettings = _manager.GetPrintSettings(@event.FixtureId);

			// The installed printer list is queried afresh for every generated report.
			var viewModel = new ReportViewModel
			{
				Data = @event.ReportBytes,
				NumberOfCopies = printSettings?.NumberOfCopies ?? 1,
				Name = @event.ReportName,
				PrinterName = printSettings?.PrinterName,
				TwoSided = printSettings?.TwoSided ?? false,
				AvailablePrinters = _printersProvider.GetInstalledPrinters()
			};
			
			CallOnClients(client => client.OnReportGenerated(@event.FixtureId, viewModel));
		}

		/// <summary>
		/// Until this runs, both event sources hold delegates referencing this instance, which
		/// keeps it alive and keeps events forwarding.
		/// </summary>
		public void Dispose()
		{
			_reportsStorageStateService.StorageStateChanged -= HandleReportPublishStatusChanged;
			_manager.ReportGenerated -= ManagerOnReportGenerated;
		}
	}
}
