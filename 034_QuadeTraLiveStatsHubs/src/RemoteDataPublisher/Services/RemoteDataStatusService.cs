using System;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Services;

/// <summary>
/// Base class for remote data status services.
/// </summary>
public abstract class RemoteDataStatusService
{
    /// <summary>
    /// Fields are protected so derived services can subscribe to the observer and send
    /// notifications through the shared notifier and handler.
    /// </summary>
    protected readonly IAblyConnectionObserver _connectionStateObserver;
    protected readonly IRemoteDataPublisherHubClientNotifier _remoteDataPublisherHubClientNotifier;
    protected readonly IPublishStateHandler _publishStateHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteDataStatusService"/> class.
    /// </summary>
    /// <param name="connectionStateObserver">Observer of the Ably connection state changes.</param>
    /// <param name="remoteDataPublisherHubClientNotifier">Remote data publisher hub client notifier.</param>
    /// <param name="publishStateHandler">Handler for publish state events.</param>
    protected RemoteDataStatusService(
        IAblyConnectionObserver connectionStateObserver,
        IRemoteDataPublisherHubClientNotifier remoteDataPublisherHubClientNotifier,
        IPublishStateHandler publishStateHandler)
    {
        _connectionStateObserver = connectionStateObserver;
        _remoteDataPublisherHubClientNotifier = remoteDataPublisherHubClientNotifier;
        _publishStateHandler = publishStateHandler;
    }
    
    /// <summary>
    /// Translate between Ably <see cref="ConnectionState"/> and our <see cref="RemoteDataConnectionStatus"/>.
    /// </summary>
    /// <param name="state">Ably connection state.</param>
    /// <returns>The matching remote data connection status.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when the state is missing or unknown.</exception>
    protected static RemoteDataConnectionStatus Translate(ConnectionState? state)
    {
        // A missing state is rejected before the switch so callers passing an unset nullable get
        // the same exception as for an unknown value.
        if (state ==  null)
        {
            throw new ArgumentOutOfRangeException(nameof(state));
        }
        
        // Every Ably state maps one-to-one onto the client-facing status; a state added later
        // falls through to the throw below.
        switch (state)
        {
            case ConnectionState.Closed:
                return RemoteDataConnectionStatus.Closed;
            case ConnectionState.Closing:
                return RemoteDataConnectionStatus.Closing;
            case ConnectionState.Connected:
                return RemoteDataConnectionStatus.Connected;
            case ConnectionState.Connecting:
                return RemoteDataConnectionStatus.Connecting;
            case ConnectionState.Disconnected:
                return RemoteDataConnectionStatus.Disconnected;
            case ConnectionState.Failed:
                return RemoteDataConnectionStatus.Failed;
            case ConnectionState.Initialized:
                return RemoteDataConnectionStatus.Initialized;
            case ConnectionState.Suspended:
                return RemoteDataConnectionStatus.Suspended;
            default:
                throw new ArgumentOutOfRangeException(nameof(state));
        }
    }
}
