/*
 * Heartbeat timing settings: the send period, the message expiration and the stop timeout.
 */
namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

public interface IHeartbeatConfig
{
    TimeSpan Period { get; set; }
    TimeSpan Expiration { get; set; }
    TimeSpan StopTimeout { get; set; }
}
