/*
 * Paired started and stopped notifications for publishing to the remote data store, both carrying
 * RemoteDataStorePublishStateEventArgs.
 */
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IRemoteDataStorePublishStateService
{
    event EventHandler<RemoteDataStorePublishStateEventArgs> RemoteDataStorePublishStarted;

    event EventHandler<RemoteDataStorePublishStateEventArgs> RemoteDataStorePublishStopped;
}
