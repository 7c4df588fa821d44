/*
 * Declares an event that reports remote storage status changes.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IRemoteStorageStatusUpdater
    {
        event EventHandler<RemoteStorageStatusChangedEventArgs> RemoteStorageStatusChanged;
    }
}
