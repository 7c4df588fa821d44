/*
 * Creates IDataPlatformHeartbeat instances; the fixture is supplied afterwards through
 * InitializeAsync.
 */
namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeatFactory
{
    IDataPlatformHeartbeat Create();
}
