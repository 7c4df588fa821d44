using System;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Interfaces;

/// <summary>
/// Notifies UI about the remote data publisher connection state, progress and publishable status.
/// </summary>
public interface IRemoteDataPublisherStatusService : IDisposable
{
}
