/*
 * Creates a new PulsarHeartbeat on each Create call, passing on the logger, Pulsar factory, zone
 * key provider and time provider it received. Each heartbeat owns its own producer. This lets the
 * service build a short-lived one for a connection check without disturbing one that is pulsing.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Pulsar;

using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public sealed class PulsarHeartbeatFactory : IDataPlatformHeartbeatFactory
{
    private readonly ILogger<PulsarHeartbeat> _logger;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly IDataPlatformHeartbeatZoneKeyProvider _heartbeatKeyProvider;
    private readonly TimeProvider _timeProvider;

    public PulsarHeartbeatFactory(
        ILogger<PulsarHeartbeat> logger,
        IPulsarFactory pulsarFactory,
        IDataPlatformHeartbeatZoneKeyProvider heartbeatKeyProvider,
        TimeProvider timeProvider
    )
    {
        _logger = logger;
        _pulsarFactory = pulsarFactory;
        _heartbeatKeyProvider = heartbeatKeyProvider;
        _timeProvider = timeProvider;
    }

    public IDataPlatformHeartbeat Create() => new PulsarHeartbeat(_logger, _pulsarFactory, _heartbeatKeyProvider, _timeProvider);
}
