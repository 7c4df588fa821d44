/*
 * Starts and stops processing per fixture id and reports RemoteStoreProgress. StartProcessing
 * optionally takes the last published event sequence number.
 */
using QuadeTra.LiveStats.RemoteStorage.Models;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IRemoteDataStoreSendingService : INotifyPublishStatusChanged
{
    void StartProcessing(string fixtureId, int? lastPublishedEventSequenceNumber = null);

    void StopProcessing(string fixtureId);

    RemoteStoreProgress GetRemoteStoreProgress(string fixtureId);
}
