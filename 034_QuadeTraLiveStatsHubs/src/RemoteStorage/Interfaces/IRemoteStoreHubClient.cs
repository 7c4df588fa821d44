/*
 * Client callbacks for remote storage; the status callback carries a progress model, alongside
 * connection state and a publishable flag.
 */
using QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;

public interface IRemoteStoreHubClient
{
    Task OnRemoteStoreStatusChanged(RemoteStoreProgress remoteStoreProgress);

    Task OnRemoteStoreConnectionStatusChanged(RemoteStoreConnectionState connectionState);

    Task OnRemoteStorePublishableStatusChanged(bool isPublishable);
}
