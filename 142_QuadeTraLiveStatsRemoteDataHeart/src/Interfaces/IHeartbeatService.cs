/*
 * Looks up a fixture's heartbeat state refresher by id and exposes its own HeartbeatStateRefreshed
 * event.
 */
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

public interface IHeartbeatService
{
    bool TryGetHeartbeatStateRefresher(string fixtureId, out IHeartbeatStateRefresher? heartbeatStateRefresher);
    event EventHandler<HeartbeatStateEventArgs> HeartbeatStateRefreshed;
}
