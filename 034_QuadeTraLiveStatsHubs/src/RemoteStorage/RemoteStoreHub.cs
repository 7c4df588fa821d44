/*
 * Empty hub typed to IRemoteStoreHubClient, exposing no methods for clients to invoke.
 */
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage;

public sealed class RemoteStoreHub : Hub<IRemoteStoreHubClient>
{
}
