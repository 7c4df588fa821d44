/*
 * Implements the hub client notifier by turning each notification into a call on the strongly
 * typed client interface of RemoteDataPublisherHub. The injected hub context is handed to the
 * HubBroadcaster base. Every Notify method passes a lambda naming one client callback to the
 * inherited CallOnClients, so the model or flag a status service supplies reaches the matching
 * client method unchanged.
 */
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher;

/// <inheritdoc cref="IRemoteDataPublisherHubClientNotifier"/>
public sealed class RemoteDataPublisherHubBroadcaster :
    HubBroadcaster<RemoteDataPublisherHub, IRemoteDataPublisherHubClient>,
    IRemoteDataPublisherHubClientNotifier
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteDataPublisherHubBroadcaster"/> class.
    /// </summary>
    /// <param name="context">Hub context.</param>
    public RemoteDataPublisherHubBroadcaster(IHubContext<RemoteDataPublisherHub, IRemoteDataPublisherHubClient> context) :
        base(context)
    {
    }

    /// <inheritdoc />
    public void NotifyHeartbeatConnectionStateChanged(RemoteDataConnectionState model)
    {
        // The lambda captures model, so this same instance is given to the client callback
        // whenever CallOnClients invokes it.
        CallOnClients(c => c.OnHeartbeatConnectionStateChanged(model));
    }

    /// <inheritdoc />
    public void NotifyRemoteDataPublisherConnectionStateChanged(RemoteDataConnectionState model)
    {
        CallOnClients(c => c.OnRemoteDataPublisherConnectionStateChanged(model));
    }

    /// <inheritdoc />
    public void NotifyRemoteDataPublisherProgressChanged(RemoteDataPublisherProgress model)
    {
        CallOnClients(c => c.OnRemoteDataPublisherProgressChanged(model));
    }

    /// <inheritdoc />
    public void NotifyHeartbeatPublishableStatusChanged(bool isPublishable)
    {
        CallOnClients(c => c.OnHeartbeatPublishableStatusChanged(isPublishable));
    }

    /// <inheritdoc />
    public void NotifyRemoteDataPublisherPublishableStatusChanged(bool isPublishable)
    {
        CallOnClients(c => c.OnRemoteDataPublisherPublishableStatusChanged(isPublishable));
    }
}
