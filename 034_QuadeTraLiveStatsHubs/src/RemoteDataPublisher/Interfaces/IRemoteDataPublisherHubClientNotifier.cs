/*
 * Void-returning Notify methods matching IRemoteDataPublisherHubClient one for one; both
 * connection notifications take the same RemoteDataConnectionState type, so the method name alone
 * tells heartbeat from publisher.
 */
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;

public interface IRemoteDataPublisherHubClientNotifier
{
    void NotifyHeartbeatConnectionStateChanged(RemoteDataConnectionState model);

    void NotifyRemoteDataPublisherConnectionStateChanged(RemoteDataConnectionState model);

    void NotifyRemoteDataPublisherProgressChanged(RemoteDataPublisherProgress model);

    void NotifyHeartbeatPublishableStatusChanged(bool isPublishable);

    void NotifyRemoteDataPublisherPublishableStatusChanged(bool isPublishable);
}
