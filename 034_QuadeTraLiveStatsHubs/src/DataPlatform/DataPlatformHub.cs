/*
 * Declares a SignalR hub with no methods, whose clients are typed by IDataPlatformHubClient.
 */
using QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.DataPlatform;

public sealed class DataPlatformHub : Hub<IDataPlatformHubClient>
{
}
