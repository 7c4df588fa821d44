/*
 * Void-returning Notify methods matching IRemoteStoreHubClient one for one, with the same
 * progress, connection-state and boolean arguments.
 */
using QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;

public interface IRemoteStoreHubClientNotifier
{
    void NotifyRemoteStoreStatusChanged(RemoteStoreProgress remoteStoreProgress);

    void NotifyRemoteStoreConnectionStatusChanged(RemoteStoreConnectionState connectionState);

    void NotifyRemoteStorePublishableStatusChanged(bool isPublishable);
}
