using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher;

/// <summary>
/// Hub for remote data publisher status notifications.
/// </summary>
public sealed class RemoteDataPublisherHub : Hub<IRemoteDataPublisherHubClient>
{
}
