using System;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;

/// <summary>
/// Notifies UI about the remote data heartbeat channel state and its publishable status.
/// </summary>
public interface IRemoteDataHeartbeatStatusService : IDisposable
{
}
