/*
 * Exposes events raised when heartbeat publishing starts or stops; both carry
 * HeartbeatPublishStateEventArgs.
 */
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

public interface IHeartbeatPublishStateService
{
    event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStarted;
    event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStopped;
}
