/*
 * Relays live-stream events from the live stream controller to data-warehouse hub clients. The
 * constructor subscribes to status and progress events, and Dispose unsubscribes from both, so the
 * broadcaster keeps receiving events until it is disposed. Each status change becomes a connection
 * view model with connected, error and message fields. Each progress change becomes a per-fixture
 * model with the last sent and last acknowledged message ids. Both handlers push their model
 * through the inherited CallOnClients.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    public class
        DataWarehouseHubBroadcaster : HubBroadcaster<DataWarehouseHub, IDataWarehouseHubClient>, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<DataWarehouseHubBroadcaster>();
        private readonly ILiveStreamController _liveStreamController;

        public DataWarehouseHubBroadcaster(ILiveStreamController liveStreamController)
        {
            _liveStreamController = liveStreamController;
            // Handlers attached here are removed in Dispose. Until then the controller's event
            // delegates keep a reference to this broadcaster.
            liveStreamController.LiveStreamStatusChanged += LiveStreamControllerOnLiveStreamStatusChanged;
            liveStreamController.LiveStreamProgressChanged += LiveStreamControllerOnLiveStreamProgressChanged;
        }

        public void Dispose()
        {
            _liveStreamController.LiveStreamProgressChanged -= LiveStreamControllerOnLiveStreamProgressChanged;
            _liveStreamController.LiveStreamStatusChanged -= LiveStreamControllerOnLiveStreamStatusChanged;
        }

        private void LiveStreamControllerOnLiveStreamStatusChanged(object sender,
            LiveStreamStatusChangedEventArgs liveStreamStatusChangedEventArgs)
        {
            _logger.Debug("Live Stream Published Status Change received: {0}",
                liveStreamStatusChangedEventArgs.LiveStreamStatus);
            var liveStreamStatus = liveStreamStatusChangedEventArgs.LiveStreamStatus;
            // The new model starts with Connected and IsError false and Message null. A status not
            // matched by the switch is therefore sent as disconnected without error.
            var model = new LiveStreamConnectionViewModel();
            switch (liveStreamStatus)
            {
                case LiveStats.DataWarehouse.LiveStream.LiveStreamStatus.Connected:
                    model.Connected = true;
                    break;
                case LiveStats.DataWarehouse.LiveStream.LiveStreamStatus.Closed:
                    model.Connected = false;
                    model.IsError = false;
                    break;
                case LiveStats.DataWarehouse.LiveStream.LiveStreamStatus.ShuttingDown:
                    model.Connected = false;
                    model.IsError = false;
                    break;
                // Failed is the only status that sets IsError and passes the event's message text
                // on to clients.
                case LiveStats.DataWarehouse.LiveStream.LiveStreamStatus.Failed:
                    model.Connected = false;
                    model.IsError = true;
                    model.Message = liveStreamStatusChangedEventArgs.Message;
                    break;
            }

            _logger.Debug("Notifying Live Stream Published Status Change to Clients: {0}, {1}, {2}, {3}",
                liveStreamStatus,
                model.Connected, model.IsError, model.Message);
            CallOnClients(c => { c.OnLiveStreamPublisherConnectionStatusChanged(model); });
        }

        private void LiveStreamControllerOnLiveStreamProgressChanged(object sender,
            LiveStreamProgressChangedEventArgs e)
        {
            // Copies the fixture id and both message ids field by field. PostGameEditsInProgress
            // is exposed as IsSubmitPostGameEditsInProgress.
            var progressViewModel = new FixtureLiveStreamProgressViewModel
            {
                FixtureId = e.FixtureId,
                LastMessageId = e.LiveStreamProgress.LastMessageId,
                LastAcknowledgedMessageId = e.LiveStreamProgress.LastAcknowledgedMessageId,
                IsSubmitPostGameEditsInProgress = e.LiveStreamProgress.PostGameEditsInProgress
            };
            CallOnClients(client => { client.OnLiveStreamPublishProgressChanged(progressViewModel); });
        }
    }
}
