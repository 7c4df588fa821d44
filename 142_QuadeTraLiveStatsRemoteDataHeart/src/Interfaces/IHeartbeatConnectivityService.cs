namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

/// <summary>
/// Checks whether a fixture's data feed connection is still alive.
/// </summary>
public interface IHeartbeatConnectivityService
{
    /// <summary>
    /// Returns True or False depending on whether the fixture's connection is still alive.
    /// </summary>
    Task<bool> CheckConnectionIsAlive(string fixtureId, int? sportId, CancellationToken cancellationToken);
}
