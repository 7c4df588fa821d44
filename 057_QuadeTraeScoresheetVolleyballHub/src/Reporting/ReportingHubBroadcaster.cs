/*
 * Implements IReportNotifier by forwarding calls to ReportingHub clients through the base class's
 * CallOnClients. The constructor also subscribes to the storage state service's
 * StorageStateChanged event and relays each change to clients as a report publish status.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ReportingStorage.Extensions;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.Reporting
{
    public class ReportingHubBroadcaster : HubBroadcaster<ReportingHub, IReportingHubClient>, IReportNotifier
    {
        public ReportingHubBroadcaster(
            IHubContext<ReportingHub, IReportingHubClient> context,
            IReportsStorageStateService reportsStorageStateService) : base(context)
        {
            // Because of this subscription, publish-status updates reach clients without any hub
            // method being called.
            reportsStorageStateService.StorageStateChanged += HandleReportPublishStatusChanged;
        }

        public void NotifyReportGenerated(string fixtureId, Report model)
        {
            CallOnClients(c => c.OnReportGenerated(fixtureId, model));
        }

        private void HandleReportPublishStatusChanged(object sender, ReportStorageStateEventArgs e)
        {
            // Event args are converted with ToHubsReportStorageStatus before being sent.
            CallOnClients(c => c.OnReportPublishStatusChanged(e.ToHubsReportStorageStatus()));
        }
    }
}
