/*
 * Heartbeat producer: starts and stops sending, raises state events and can be disposed.
 */
namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;


public interface IHeartbeatProducer : IHeartbeatStateRefresher, IDisposable
{
    Task StartHeartbeatAsync();
    Task StopHeartbeatAsync();
}
