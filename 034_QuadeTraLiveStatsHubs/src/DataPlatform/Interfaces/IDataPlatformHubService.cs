using System;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Interfaces;

/// <summary>
/// A service that forwards one data platform feed (subscriber, publisher or heartbeat) to the hub
/// clients from the moment it is built until it is disposed.
/// </summary>
public interface IDataPlatformHubService : IDisposable
{
}
