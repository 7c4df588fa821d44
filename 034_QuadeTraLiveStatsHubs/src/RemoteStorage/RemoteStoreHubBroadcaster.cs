/*
 * Forwards remote store changes to every RemoteStoreHub client. Each Notify method wraps exactly
 * one matching client callback in CallOnClients, passing its argument through unchanged.
 */
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage;

public sealed class RemoteStoreHubBroadcaster(IHubContext<RemoteStoreHub, IRemoteStoreHubClient> context) : HubBroadcaster<RemoteStoreHub, IRemoteStoreHubClient>(context), IRemoteStoreHubClientNotifier
{
	public void NotifyRemoteStoreStatusChanged(RemoteStoreProgress remoteStoreProgress)
	{
		// The task from CallOnClients is not awaited, so each Notify method returns before
		// delivery finishes.
		CallOnClients(c => c.OnRemoteStoreStatusChanged(remoteStoreProgress));
	}

	public void NotifyRemoteStoreConnectionStatusChanged(RemoteStoreConnectionState connectionState)
	{
		CallOnClients(c => c.OnRemoteStoreConnectionStatusChanged(connectionState));
	}

	public void NotifyRemoteStorePublishableStatusChanged(bool isPublishable)
	{
		CallOnClients(c => c.OnRemoteStorePublishableStatusChanged(isPublishable));
	}
}
