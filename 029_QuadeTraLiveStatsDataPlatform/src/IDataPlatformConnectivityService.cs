/*
 * Asynchronously checks, for one fixture, whether the data platform connection is alive; the check
 * can be cancelled.
 */
namespace QuadeTra.LiveStats.DataPlatform;

public interface IDataPlatformConnectivityService
{
    Task<bool> CheckConnectionIsAlive(string fixtureId, CancellationToken cancellationToken);
}
