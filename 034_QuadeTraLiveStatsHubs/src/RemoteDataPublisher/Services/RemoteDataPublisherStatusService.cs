/*
 * Tracks the remote data publisher's connection and publishing progress and reports both to hub
 * clients through the shared notifier. Ably connection changes on channels starting with
 * "domain-events" are checked against the last state and sent as a translated status. Publish
 * status events from the publish service manager update cached sequence numbers per data type, and
 * these are summed into one progress model. Publishable-status changes for the RemoteDataPublisher
 * feed are forwarded as a flag. The constructor subscribes all three handlers and Dispose removes
 * them.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using Microsoft.Extensions.Logging;
using RemoteDataPublisherProgress = QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models.RemoteDataPublisherProgress;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Services;

/// <inheritdoc cref="IRemoteDataPublisherStatusService"/>
public sealed class RemoteDataPublisherStatusService : RemoteDataStatusService, IRemoteDataPublisherStatusService
{
    private readonly ILogger<RemoteDataPublisherStatusService> _logger;
    private readonly IRemoteDataPublishServiceManager _remoteDataPublishServiceManager;

    /// <summary>
    /// Latest sequence numbers reported for the Event type, kept between calls so that a Message
    /// update can be summed with the last Event values; both start at 0.
    /// </summary>
    private int _lastPublishedEventSequenceNo;
    private int _lastRegisteredEventSequenceNo;

    /// <summary>
    /// Same pair for the Message type, also starting at 0 until the first Message event.
    /// </summary>
    private int _lastPublishedMessageSequenceNo;
    private int _lastRegisteredMessageSequenceNo;

    /// <summary>
    /// Last Ably state seen on a domain-events channel; null until the first one arrives.
    /// </summary>
    private ConnectionState? _remoteDataPublisherConnectionState;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteDataPublisherStatusService"/> class.
    /// </summary>
    /// <param name="logger"><see cref="ILogger{RemoteDataPublisherStatusService}"/>.</param>
    /// <param name="connectionStateObserver">Observer of the Ably connection state changes.</param>
    /// <param name="remoteDataPublishServiceManager"><see cref="IRemoteDataPublishServiceManager"/>.</param>
    /// <param name="remoteDataPublisherHubClientNotifier"><see cref="IRemoteDataPublisherHubClientNotifier"/>.</param>
    /// <param name="publishStateHandler">Cache class to handle the publishable status.</param>
    public RemoteDataPublisherStatusService(
        ILogger<RemoteDataPublisherStatusService> logger,
        IAblyConnectionObserver connectionStateObserver,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        IRemoteDataPublisherHubClientNotifier remoteDataPublisherHubClientNotifier,
        IPublishStateHandler publishStateHandler) : base(
        connectionStateObserver, 
        remoteDataPublisherHubClientNotifier,
        publishStateHandler)
    {
        _logger = logger;
        _remoteDataPublishServiceManager = remoteDataPublishServiceManager;
        _connectionStateObserver.Subscribe(OnConnectionStateChanged);
        _remoteDataPublishServiceManager.PublishStatusChanged += OnRemoteDataPublisherPublishStatusChanged;
        _publishStateHandler.PublishableStatusChanged += OnPublishableStatusChanged;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _connectionStateObserver.TryUnsubscribe(OnConnectionStateChanged);
        _remoteDataPublishServiceManager.PublishStatusChanged -= OnRemoteDataPublisherPublishStatusChanged;
        _publishStateHandler.PublishableStatusChanged -= OnPublishableStatusChanged;
    }

    private Task OnConnectionStateChanged(ConnectionStateInfo info)
    {
        if (info.ChannelName == null)
        {
            return Task.CompletedTask;
        }

        // This is a prefix match, so every channel whose name begins with "domain-events" updates
        // the one shared cached state.
        if (info.ChannelName.StartsWith("domain-events"))
        {
            // An unchanged state returns without notifying; for example, Suspended followed by
            // Suspended notifies once.
            if (info.Current == _remoteDataPublisherConnectionState)
            {
                return Task.CompletedTask;
            }

            // The state is stored before the notification, so the next identical state is
            // suppressed.
            _remoteDataPublisherConnectionState = info.Current;

            var connectionState = new RemoteDataConnectionState
            {
                Status = Translate(_remoteDataPublisherConnectionState.Value)
            };

            _remoteDataPublisherHubClientNotifier.NotifyRemoteDataPublisherConnectionStateChanged(connectionState);
        }

        return Task.CompletedTask;
    }

    private void OnRemoteDataPublisherPublishStatusChanged(
        object sender,
        PublishStatusChangedEventArgs args)
    {
        // Types other than Event and Message change no cached value but still trigger a
        // notification with the unchanged totals.
        if (args.Type == RemoteDataType.Event)
        {
            _lastPublishedEventSequenceNo = args.LastPublishedSequenceNo;
            _lastRegisteredEventSequenceNo = args.LastRegisteredSequenceNo;
        }
        else if (args.Type == RemoteDataType.Message)
        {
            _lastPublishedMessageSequenceNo = args.LastPublishedSequenceNo;
            _lastRegisteredMessageSequenceNo = args.LastRegisteredSequenceNo;
        }

        // The totals add the last values of both types. For example, Event 40 of 50 and Message 10
        // of 12 give 50 published of 62 registered. FixtureId comes from the current event only,
        // because the cached numbers are not keyed by fixture.
        var totalPublished = _lastPublishedEventSequenceNo + _lastPublishedMessageSequenceNo;
        var totalRegistered = _lastRegisteredEventSequenceNo + _lastRegisteredMessageSequenceNo;

        var progress = new RemoteDataPublisherProgress
        {
            FixtureId = args.FixtureId,
            TotalPublishedMessages = totalPublished,
            TotalRegisteredMessages = totalRegistered
        };

        // Structured logging binds arguments by position, so their order must match the template:
        // fixture, the two totals, then the Event pair and the Message pair.
        _logger.LogInformation(
            "[{fixtureId}] Notifying remote data publisher progress changed: Total Published: {0}, Total Registered: {1}. Events: {2} from {3}. Messages: {4} from {5}",
            args.FixtureId,
            progress.TotalPublishedMessages,
            progress.TotalRegisteredMessages,
            _lastPublishedEventSequenceNo,
            _lastRegisteredEventSequenceNo,
            _lastPublishedMessageSequenceNo,
            _lastRegisteredMessageSequenceNo);

        // Sent on every publish status event, including events whose type left the cached numbers
        // unchanged.
        _remoteDataPublisherHubClientNotifier.NotifyRemoteDataPublisherProgressChanged(progress);
    }

    private void OnPublishableStatusChanged(
        object sender,
        CoverageStatusEventArgs e)
    {
        // Events for other feeds are ignored here, since the heartbeat and remote store services
        // forward those.
        if (e.Feed == FeedType.RemoteDataPublisher)
        {
            _remoteDataPublisherHubClientNotifier.NotifyRemoteDataPublisherPublishableStatusChanged(e.IsCovered);
        }
    }
}
