/*
 * Relays events from the subscriber service and the subscriber state handler to hub clients
 * through the notifier. The constructor attaches three handlers, and Dispose detaches the same
 * three. Status and progress events are repackaged as hub models keyed by fixture, while coverage
 * events pass on only their covered flag and only for the data platform feed.
 */
using System;
using QuadeTra.LiveStats.Connection.Interfaces;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;
using QuadeTra.LiveStats.DataPlatform.Subscribers;
using QuadeTra.LiveStats.Hubs.DataPlatform.Extensions;
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Connection.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Services
{
    public sealed class DataPlatformService : IDataPlatformService, IDisposable
    {
        private readonly IDataPlatformSubscriberService _dataPlatformSubscriberService;
        private readonly IDataPlatformHubClientNotifier _dataPlatformHubClientNotifier;
        private readonly ISubscriberStateHandler _subscriberStateHandler;

        public DataPlatformService(IDataPlatformSubscriberService dataPlatformSubscriberService, IDataPlatformHubClientNotifier dataPlatformHubClientNotifier, ISubscriberStateHandler subscriberStateHandler)
        {
            _dataPlatformSubscriberService = dataPlatformSubscriberService;
            _dataPlatformHubClientNotifier = dataPlatformHubClientNotifier;
            _subscriberStateHandler = subscriberStateHandler;

            // Handlers are attached here, so notifications start as soon as the instance exists.
            // The event sources hold delegates to this instance until Dispose removes them.
            _dataPlatformSubscriberService.SubscriberStatusChanged += OnSubscriberStatusChanged;
            _dataPlatformSubscriberService.SubscriberProgressChanged += OnSubscriberProgressChanged;
            _subscriberStateHandler.SubscribableStatusChanged += OnSubscribableStatusChanged;
        }
        
        private void OnSubscribableStatusChanged(object? sender, Connection.Models.Arguments.CoverageStatusEventArgs e)
        {
            // Coverage changes for any other feed are ignored, so clients hear only about data
            // platform coverage.
            if (e.Feed == FeedType.DataPlatform)
            {
                _dataPlatformHubClientNotifier.NotifyDataPlatformSubscribableStatusChanged(e.IsCovered);
            }
        }

        private void OnSubscriberStatusChanged(object? sender, ConnectionStatusEventArgs e)
        {
            // A new status model is built for each event, and the connection status is converted
            // to its hub form through the ToHubModel extension.
            _dataPlatformHubClientNotifier.NotifyDataPlatformSubscriberStatusChanged(new DataPlatformSubscriberStatus
            {
                FixtureId = e.FixtureId,
                Status = e.Status.ToHubModel()
            });
        }

        private void OnSubscriberProgressChanged(object? sender, SubscriberProgressEventArgs e)
        {
            // The fixture id and message count are copied unchanged into the progress model.
            _dataPlatformHubClientNotifier.NotifyDataPlatformSubscriberProgressChanged(new DataPlatformSubscriberProgress
            {
                FixtureId = e.FixtureId,
                SubscribedMessagesCount = e.SubscribedMessagesCount
            });
        }

        /// <summary>
        /// Removes exactly the handlers added in the constructor. A second call only removes
        /// delegates that are no longer attached, which does nothing.
        /// </summary>
        public void Dispose()
        {
            _dataPlatformSubscriberService.SubscriberStatusChanged -= OnSubscriberStatusChanged;
            _dataPlatformSubscriberService.SubscriberProgressChanged -= OnSubscriberProgressChanged;
            _subscriberStateHandler.SubscribableStatusChanged -= OnSubscribableStatusChanged;
        }
    }
}
