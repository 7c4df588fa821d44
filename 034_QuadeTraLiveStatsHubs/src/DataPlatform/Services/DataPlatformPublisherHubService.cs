/*
 * Forwards a data platform publisher service's status and progress events, plus DataPlatform-feed
 * publishability from a publish state handler, to hub clients. All three event subscriptions are
 * made in the constructor and undone in Dispose. Between those two calls, each event is mapped
 * one-to-one onto a notifier method. Status events are converted into DataPlatformPublisherStatus
 * through ToHubModel. Progress events are copied field by field into
 * DataPlatformPublisherProgress. Nothing is cached, so clients see every change in the order the
 * handlers run.
 */
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataPlatform.Publishers;
using QuadeTra.LiveStats.Hubs.DataPlatform.Extensions;
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Services
{
    /// <summary>
    /// Monitors the status and publish availability of a data platform publisher service, 
    /// and notifies hub clients on any status changes.
    /// </summary>
    public sealed class DataPlatformPublisherHubService : IDataPlatformHubService
    {
        private readonly IDataPlatformPublisherService _dataPlatformPublisherService;
        private readonly IDataPlatformHubClientNotifier _dataPlatformHubClientNotifier;
        /// <summary>
        /// This is the same handler type the heartbeat service uses. This class acts only on its
        /// DataPlatform-feed events.
        /// </summary>
        private readonly IPublishStateHandler _publishStateHandler;

        public DataPlatformPublisherHubService(IDataPlatformPublisherService dataPlatformPublisherService,
            IDataPlatformHubClientNotifier dataPlatformHubClientNotifier,
            IPublishStateHandler publishStateHandler)
        {
            _dataPlatformPublisherService = dataPlatformPublisherService;
            _dataPlatformHubClientNotifier = dataPlatformHubClientNotifier;
            _publishStateHandler = publishStateHandler;

            // Handlers become active before the constructor returns. The instance stays referenced
            // by both event sources until Dispose runs.
            _dataPlatformPublisherService.PublisherStatusChanged += OnPublisherStatusChanged;
            _dataPlatformPublisherService.PublisherProgressChanged += OnPublisherProgressChanged;
            _publishStateHandler.PublishableStatusChanged += OnPublishableStatusChanged;
        }

        private void OnPublishableStatusChanged(object? sender, Connection.Models.Arguments.CoverageStatusEventArgs e)
        {
            // Heartbeat-feed coverage from the same handler is skipped here and left to the
            // heartbeat hub service. That keeps the two publishable flags from reaching clients
            // through the wrong callback.
            if (e.Feed == FeedType.DataPlatform)
            {
                _dataPlatformHubClientNotifier.NotifyDataPlatformPublishableStatusChanged(e.IsCovered);
            }
        }

        private void OnPublisherStatusChanged(object? sender, LiveStats.DataPlatform.Models.Arguments.ConnectionStatusEventArgs e)
        {
            // The service's status type is converted with ToHubModel because the hub model exposes
            // its own DataPlatformConnectionStatus.
            _dataPlatformHubClientNotifier.NotifyDataPlatformPublisherStatusChanged(new DataPlatformPublisherStatus
            {
                FixtureId = e.FixtureId,
                Status = e.Status.ToHubModel()
            });
        }

        /// <summary>
        /// Both sequence numbers are copied unchanged and no difference is computed here. For
        /// example, 115 published and 120 registered reach clients as exactly those two values.
        /// </summary>
        private void OnPublisherProgressChanged(object? sender, LiveStats.DataPlatform.Models.Arguments.PublisherProgressEventArgs e)
        {
            _dataPlatformHubClientNotifier.NotifyDataPlatformPublisherProgressChanged(new DataPlatformPublisherProgress
            {
                FixtureId = e.FixtureId,
                LastPublishedMessageSequenceNo = e.LastPublishedMessageSequenceNo,
                LastRegisteredMessageSequenceNo = e.LastRegisteredMessageSequenceNo
            });
        }

        public void Dispose()
        {
            // These three removals mirror the constructor's three subscriptions. A handler left
            // attached would keep notifying after disposal.
            _dataPlatformPublisherService.PublisherStatusChanged -= OnPublisherStatusChanged;
            _dataPlatformPublisherService.PublisherProgressChanged -= OnPublisherProgressChanged;
            _publishStateHandler.PublishableStatusChanged -= OnPublishableStatusChanged;
        }
    }
}
