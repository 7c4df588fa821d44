/*
 * Exposes a notification raised when a fixture's remote storage status changes.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public interface IRemoteStorageStatusUpdater
    {
        event EventHandler<RemoteStorageStatusChangedEventArgs> RemoteStorageStatusChanged;
    }
}
