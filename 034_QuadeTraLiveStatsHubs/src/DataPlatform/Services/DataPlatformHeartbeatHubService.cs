/*
 * Bridges a heartbeat service and a publish state handler to hub clients. The constructor
 * subscribes to one event on each, the handlers turn event arguments into notifier calls, and
 * Dispose detaches the same two handlers. Heartbeat status changes become a
 * DataPlatformHeartbeatStatus whose status is mapped through ToHubModel. Publishable changes are
 * forwarded only for the heartbeat feed. The class keeps no state beyond its three injected
 * dependencies.
 */
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataPlatform.Heartbeats;
using QuadeTra.LiveStats.Hubs.DataPlatform.Extensions;
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Services
{

    /// <summary>
    /// Monitors the heartbeat status and publish availability of a data platform heartbeat service,
    /// and notifies hub clients on any status changes.
    /// </summary>
    public sealed class DataPlatformHeartbeatHubService : IDataPlatformHubService
    {
        private readonly IDataPlatformHeartbeatService _dataPlatformHeartbeatService;
        private readonly IDataPlatformHubClientNotifier _dataPlatformHubClientNotifier;
        private readonly IPublishStateHandler _publishStateHandler;

        public DataPlatformHeartbeatHubService(IDataPlatformHeartbeatService dataPlatformHeartbeatService,
            IDataPlatformHubClientNotifier dataPlatformHubClientNotifier,
            IPublishStateHandler publishStateHandler) 
        {
            _dataPlatformHeartbeatService = dataPlatformHeartbeatService;
            _dataPlatformHubClientNotifier = dataPlatformHubClientNotifier;
            _publishStateHandler = publishStateHandler;

            // Subscribing here means handlers can run as soon as construction returns, so the
            // notifier must already be usable. Until Dispose runs, the event sources hold
            // references to this instance and keep it alive.
            _dataPlatformHeartbeatService.HeartbeatStatusChanged += OnHeartbeatStatusChanged;
            _publishStateHandler.PublishableStatusChanged += OnPublishableStatusChanged;
        }

        private void OnPublishableStatusChanged(object? sender, Connection.Models.Arguments.CoverageStatusEventArgs e)
        {
            // Only heartbeat-feed coverage is forwarded. Events from the same handler for the
            // DataPlatform feed are ignored here and picked up by the publisher hub service.
            if (e.Feed == FeedType.Heartbeat)
            {
                _dataPlatformHubClientNotifier.NotifyDataPlatformHeartbeatPublishableStatusChanged(e.IsCovered);
            }
        }

        private void OnHeartbeatStatusChanged(object? sender, LiveStats.DataPlatform.Models.Arguments.ConnectionStatusEventArgs e)
        {
            // A fresh record is built for each event. ToHubModel converts the event's status into
            // the hub's DataPlatformConnectionStatus type that clients receive.
            _dataPlatformHubClientNotifier.NotifyDataPlatformHeartbeatStatusChanged(new DataPlatformHeartbeatStatus
            {
                FixtureId = e.FixtureId,
                Status = e.Status.ToHubModel()
            });
        }

        public void Dispose()
        {
            // Removes exactly the handlers added in the constructor, so neither handler runs after
            // disposal.
            _dataPlatformHeartbeatService.HeartbeatStatusChanged -= OnHeartbeatStatusChanged;
            _publishStateHandler.PublishableStatusChanged -= OnPublishableStatusChanged;
        }
    }
}
