/*
 * Lets a caller start and stop processing for a fixture under a lock key, query that fixture's
 * remote store progress, and receive the inherited publish-status notifications.
 */
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using QuadeTra.LiveStats.RemoteStorage.Services;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services
{
    public interface IRemoteDataStoreSendingService : INotifyPublishStatusChanged
    {
        void StartProcessing(string newFixtureId, string newLockKey);
        void StopProcessing(string stoppingFixtureId);

        RemoteStoreProgress GetRemoteStoreProgress(string fixtureId);
    }
}
