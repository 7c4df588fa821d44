/*
 * Heartbeat contract: it is initialized for a fixture, pulses with a HeartbeatContext, reports
 * whether it is connected, and is disposed asynchronously.
 */
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeat : IAsyncDisposable
{
    Task InitializeAsync(string fixtureId, CancellationToken cancellationToken);
    Task StartPulsingAsync(HeartbeatContext context, CancellationToken cancellationToken);
    Task<bool> IsConnectedAsync();
}
