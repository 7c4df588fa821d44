/*
 * Announces, per fixture, when a data platform heartbeat starts and when it stops; both events
 * carry FixtureEventArgs.
 */
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeatStateService
{
    event EventHandler<FixtureEventArgs> DataPlatformHeartbeatStarted;
    event EventHandler<FixtureEventArgs> DataPlatformHeartbeatStopped;
}
