/*
 * Looks up the sending service for a fixture id with the Try pattern; the out value is declared
 * nullable.
 */
namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IRemoteDataStoreSendingServicesManager : INotifyPublishStatusChanged
{
    bool TryGetRemoteDataStoreSendingService(string fixtureId, out IRemoteDataStoreSendingService? remoteDataStoreSendingService);
}
