using System;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;

/// <summary>
/// Notifies UI about the remote store connection state, publish progress and publishable status.
/// </summary>
public interface IRemoteStoreStatusService : IDisposable
{
}
