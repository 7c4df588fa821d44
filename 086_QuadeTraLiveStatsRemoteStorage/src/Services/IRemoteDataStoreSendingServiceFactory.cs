/*
 * Creates IRemoteDataStoreSendingService instances, one for each Create call.
 */
namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IRemoteDataStoreSendingServiceFactory
{
    IRemoteDataStoreSendingService Create();
}
