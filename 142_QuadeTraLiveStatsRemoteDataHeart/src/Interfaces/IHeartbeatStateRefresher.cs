using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

public interface IHeartbeatStateRefresher
{
    event EventHandler<HeartbeatStateEventArgs> HeartbeatStateRefreshed; // event raised when heartbeat is lost or resumed.
}
