/*
 * Builds Ably-backed remote data producers, one per call, for a given fixture and sport, handing
 * each the shared configuration, logger and publisher factory received through the constructor.
 */
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Ably;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Services;

public sealed class RemoteDataProducerFactory : IRemoteDataProducerFactory
{
    private readonly IOptions<AblyConfig> _options;
    private readonly ILogger<AblyRemoteDataProducer> _logger;
    private readonly IAblyPublisherFactory _publisherFactory;

    public RemoteDataProducerFactory(
        IOptions<AblyConfig> options,
        ILogger<AblyRemoteDataProducer> logger,
        IAblyPublisherFactory publisherFactory
    )
    {
        _options = options;
        _logger = logger;
        _publisherFactory = publisherFactory;
    }

    /// <summary>
    /// Each call returns a new producer; the publish service asks for one in every StartPublishing
    /// call and disposes its current one when it is itself disposed.
    /// </summary>
    public IRemoteDataProducer Create(string fixtureId, int? sportId)
    {
        return new AblyRemoteDataProducer(fixtureId, sportId, _options, _logger, _publisherFactory);
    }
}
