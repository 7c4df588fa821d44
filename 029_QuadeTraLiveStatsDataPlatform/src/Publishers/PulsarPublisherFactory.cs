/*
 * Holds the logger, Pulsar factory and time provider, injected once, and hands them to a new
 * PulsarPublisher on every Create call. Each publisher therefore owns its own lazily created
 * producer while sharing those three dependencies.
 */
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DataPlatform.Publishers;

/// <summary>
/// Class that creates Pulsar publisher for data platform.
/// </summary>
public sealed class PulsarPublisherFactory : IDataPlatformPublisherFactory
{
    private readonly ILogger<PulsarPublisher> _logger;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly TimeProvider _timeProvider;

    public PulsarPublisherFactory(ILogger<PulsarPublisher> logger, IPulsarFactory pulsarFactory, TimeProvider timeProvider)
    {
        _logger = logger;
        _pulsarFactory = pulsarFactory;
        _timeProvider = timeProvider;
    }

    public IDataPlatformPublisher Create()
    {
        return new PulsarPublisher(_logger, _pulsarFactory, _timeProvider);
    }
}
