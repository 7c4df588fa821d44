/*
 * Forwards a data platform subscriber service's status and progress events, plus DataPlatform-feed
 * subscribability from a subscriber state handler, to hub clients. The constructor attaches three
 * handlers and Dispose detaches the same three, so notifications flow only between those calls.
 * Status events are rebuilt as DataPlatformSubscriberStatus with ToHubModel mapping the status
 * type. Progress events are rebuilt as DataPlatformSubscriberProgress carrying the fixture id and
 * message count. It uses a subscriber state handler instead of the publish state handler used by
 * the publisher and heartbeat services.
 */
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataPlatform.Subscribers;
using QuadeTra.LiveStats.Hubs.DataPlatform.Extensions;
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Services
{
    /// <summary>
    /// Monitors the status and subscribe availability of a data platform subscriber service,
    /// and notifies hub clients on any status changes.
    /// </summary>
    public sealed class DataPlatformSubscriberHubService : IDataPlatformHubService
    {
        private readonly IDataPlatformSubscriberService _dataPlatformSubscriberService;
        private readonly IDataPlatformHubClientNotifier _dataPlatformHubClientNotifier;
        /// <summary>
        /// This supplies the subscribable flag. Its events carry a feed type that is filtered in
        /// OnSubscribableStatusChanged.
        /// </summary>
        private readonly ISubscriberStateHandler _subscriberStateHandler;

        public DataPlatformSubscriberHubService(IDataPlatformSubscriberService dataPlatformSubscriberService,
            IDataPlatformHubClientNotifier dataPlatformHubClientNotifier,
            ISubscriberStateHandler subscriberStateHandler)
        {
            _dataPlatformSubscriberService = dataPlatformSubscriberService;
            _dataPlatformHubClientNotifier = dataPlatformHubClientNotifier;
            _subscriberStateHandler = subscriberStateHandler;

            // Subscribing here means handlers can run as soon as construction returns. The event
            // sources keep this instance reachable until Dispose removes the handlers.
            _dataPlatformSubscriberService.SubscriberStatusChanged += OnSubscriberStatusChanged;
            _dataPlatformSubscriberService.SubscriberProgressChanged += OnSubscriberProgressChanged;
            _subscriberStateHandler.SubscribableStatusChanged += OnSubscribableStatusChanged;
        }

        private void OnSubscribableStatusChanged(object? sender, Connection.Models.Arguments.CoverageStatusEventArgs e)
        {
            // Only DataPlatform-feed coverage is forwarded. The handler's events for any other
            // feed produce no client notification.
            if (e.Feed == FeedType.DataPlatform)
            {
                _dataPlatformHubClientNotifier.NotifyDataPlatformSubscribableStatusChanged(e.IsCovered);
            }
        }

        private void OnSubscriberStatusChanged(object? sender, LiveStats.DataPlatform.Models.Arguments.ConnectionStatusEventArgs e)
        {
            // ToHubModel translates the service's connection status into the hub's
            // DataPlatformConnectionStatus, while the fixture id passes through as is.
            _dataPlatformHubClientNotifier.NotifyDataPlatformSubscriberStatusChanged(new DataPlatformSubscriberStatus
            {
                FixtureId = e.FixtureId,
                Status = e.Status.ToHubModel()
            });
        }

        private void OnSubscriberProgressChanged(object? sender, LiveStats.DataPlatform.Models.Arguments.SubscriberProgressEventArgs e)
        {
            // The count is copied as reported, with no accumulation. For example, three events
            // reporting 10, 12 and 15 reach clients as those three values.
            _dataPlatformHubClientNotifier.NotifyDataPlatformSubscriberProgressChanged(new DataPlatformSubscriberProgress
            {
                FixtureId = e.FixtureId,
                SubscribedMessagesCount = e.SubscribedMessagesCount
            });
        }

        public void Dispose()
        {
            // These removals match the constructor's subscriptions one for one, so none of the
            // three handlers runs after disposal.
            _dataPlatformSubscriberService.SubscriberStatusChanged -= OnSubscriberStatusChanged;
            _dataPlatformSubscriberService.SubscriberProgressChanged -= OnSubscriberProgressChanged;
            _subscriberStateHandler.SubscribableStatusChanged -= OnSubscribableStatusChanged;
        }
    }
}
