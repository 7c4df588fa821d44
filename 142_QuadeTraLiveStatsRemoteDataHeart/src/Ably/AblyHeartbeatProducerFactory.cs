/*
 * Creates Ably heartbeat producers and gives each one the same logger, options, publisher factory
 * and clock captured at construction, so producers differ only by fixture id and sport id.
 */
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;

public class AblyHeartbeatProducerFactory : IHeartbeatProducerFactory
{
    private readonly ILogger<AblyHeartbeatProducer> _logger;
    private readonly IOptions<AblyHeartbeatConfig> _options;
    private readonly IAblyPublisherFactory _ablyProducerFactory;
    private readonly TimeProvider _timeProvider;


    public AblyHeartbeatProducerFactory(ILogger<AblyHeartbeatProducer> logger, IOptions<AblyHeartbeatConfig> options, IAblyPublisherFactory ablyProducerFactory, TimeProvider timeProvider)
    {
        _logger = logger;
        _options = options;
        _ablyProducerFactory = ablyProducerFactory;
        _timeProvider = timeProvider;
    }

    /// <summary>
    /// Each call returns a new producer that builds its own publisher; disposing the producer
    /// releases that publisher.
    /// </summary>
    public IHeartbeatProducer Create(string fixtureId, int? sportId) => new AblyHeartbeatProducer(fixtureId, sportId, _logger, _options, _ablyProducerFactory, _timeProvider);
}
