/*
 * Client callbacks for remote data publishing; heartbeat and publisher each get a connection-state
 * callback, sharing one model type, and a publishable-flag callback, and only the publisher has
 * progress.
 */
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;

public interface IRemoteDataPublisherHubClient
{
    Task OnHeartbeatConnectionStateChanged(RemoteDataConnectionState model);

    Task OnRemoteDataPublisherConnectionStateChanged(RemoteDataConnectionState model);

    Task OnRemoteDataPublisherProgressChanged(RemoteDataPublisherProgress model);

    Task OnHeartbeatPublishableStatusChanged(bool isPublishable);

    Task OnRemoteDataPublisherPublishableStatusChanged(bool isPublishable);
}
