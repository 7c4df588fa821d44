/*
 * Makes one new publish service for a fixture on each call, every one sharing the producer factory
 * and logger given here.
 */
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Services;

public sealed class RemoteDataPublishServiceFactory : IRemoteDataPublishServiceFactory
{
    private readonly IRemoteDataProducerFactory _producerFactory;
    private readonly ILogger<RemoteDataPublishService> _logger;

    public RemoteDataPublishServiceFactory
    (
        IRemoteDataProducerFactory producerFactory,
        ILogger<RemoteDataPublishService> logger
    )
    {
        _producerFactory = producerFactory;
        _logger = logger;
    }
    
    /// <summary>
    /// Keeps no cache; the returned service stays idle until its StartPublishing is called.
    /// </summary>
    public IRemoteDataPublishService Create(string fixtureId)
    {
        return new RemoteDataPublishService(fixtureId, _producerFactory, _logger);
    }
}
