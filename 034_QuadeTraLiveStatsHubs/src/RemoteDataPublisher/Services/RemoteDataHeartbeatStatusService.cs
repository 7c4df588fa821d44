/*
 * Watches heartbeat-related sources and relays changes to hub clients through the notifier held by
 * RemoteDataStatusService. The constructor attaches three handlers. Ably connection changes on
 * channels whose name starts with "heartbeat" are de-duplicated and sent to clients as a
 * translated connection status. Publishable-status changes for the Heartbeat feed are forwarded as
 * a flag, and heartbeat state refreshes are only logged. Dispose detaches the same three handlers;
 * otherwise the sources keep calling into this instance.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Services;

/// <inheritdoc cref="IRemoteDataHeartbeatStatusService"/>
public sealed class RemoteDataHeartbeatStatusService : RemoteDataStatusService, IRemoteDataHeartbeatStatusService
{
    private readonly ILogger<RemoteDataHeartbeatStatusService> _logger;
    private readonly IHeartbeatService _heartbeatService;
    /// <summary>
    /// Last heartbeat state seen, null until the first refresh. One value is shared by all
    /// fixtures, because the comparison ignores FixtureId.
    /// </summary>
    private HeartbeatState? _heartbeatState;
    /// <summary>
    /// Last Ably state reported for a heartbeat channel, used to suppress repeated notifications of
    /// the same state.
    /// </summary>
    private ConnectionState? _heartbeatConnectionState;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteDataHeartbeatStatusService"/> class.
    /// </summary>
    /// <param name="logger"><see cref="ILogger{RemoteDataHeartbeatStatusService}"/>.</param>
    /// <param name="heartbeatService"><see cref="IHeartbeatService"/>.</param>
    /// <param name="connectionStateObserver">Observer of the Ably connection state changes.</param>
    /// <param name="remoteDataPublisherHubClientNotifier"><see cref="IRemoteDataPublisherHubClientNotifier"/>.</param>
    /// <param name="publishStateHandler">Cache class to handle the publishable status.</param>
    public RemoteDataHeartbeatStatusService(
        ILogger<RemoteDataHeartbeatStatusService> logger,
        IHeartbeatService heartbeatService,
        IAblyConnectionObserver connectionStateObserver,
        IRemoteDataPublisherHubClientNotifier remoteDataPublisherHubClientNotifier,
        IPublishStateHandler publishStateHandler) :
        base(connectionStateObserver, remoteDataPublisherHubClientNotifier, publishStateHandler)
    {
        _logger = logger;
        _heartbeatService = heartbeatService;
        // Subscriptions are made in the constructor, so callbacks can arrive as soon as
        // construction finishes; Dispose removes each one.
        _heartbeatService.HeartbeatStateRefreshed += OnRemoteDataPublisherHeartbeatStateChanged;
        _connectionStateObserver.Subscribe(OnConnectionStateChanged);
        _publishStateHandler.PublishableStatusChanged += OnPublishableStatusChanged;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _heartbeatService.HeartbeatStateRefreshed -= OnRemoteDataPublisherHeartbeatStateChanged;
        _connectionStateObserver.TryUnsubscribe(OnConnectionStateChanged);
        _publishStateHandler.PublishableStatusChanged -= OnPublishableStatusChanged;
    }

    /// <summary>
    /// Returns a completed task because the observer takes a Task-returning callback, while all the
    /// work here is synchronous.
    /// </summary>
    private Task OnConnectionStateChanged(ConnectionStateInfo info)
    {
        if (info.ChannelName == null)
        {
            return Task.CompletedTask;
        }

        // Channels that do not start with "heartbeat", such as the "domain-events" channels
        // watched by RemoteDataPublisherStatusService, are ignored here.
        if (info.ChannelName.StartsWith("heartbeat"))
        {
            // A repeated state produces no client call; for example, Connected followed by
            // Connected notifies once.
            if (info.Current == _heartbeatConnectionState)
            {
                return Task.CompletedTask;
            }

            _heartbeatConnectionState = info.Current;

            var connectionState = new RemoteDataConnectionState
            {
                Status = Translate(_heartbeatConnectionState.Value)
            };

            _remoteDataPublisherHubClientNotifier.NotifyHeartbeatConnectionStateChanged(connectionState);
        }

        return Task.CompletedTask;
    }

    private void OnRemoteDataPublisherHeartbeatStateChanged(object sender, HeartbeatStateEventArgs args)
    {
        // Only an actual change is logged, and this handler never notifies clients of the
        // heartbeat state.
        if (_heartbeatState == args.HeartbeatState)
        {
            return;
        }

        _heartbeatState = args.HeartbeatState;

        _logger.LogInformation(
            "[{FixtureId}] Heartbeat state changed to {State}.",
            args.FixtureId,
            args.HeartbeatState);
    }

    private void OnPublishableStatusChanged(
        object sender,
        CoverageStatusEventArgs e)
    {
        if (e.Feed == FeedType.Heartbeat)
        {
            _remoteDataPublisherHubClientNotifier.NotifyHeartbeatPublishableStatusChanged(e.IsCovered);
        }
    }
}
