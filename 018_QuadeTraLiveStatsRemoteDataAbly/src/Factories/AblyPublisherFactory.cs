/*
 * Hands each fixture a new publisher built by the container-supplied delegate, passing fixture id,
 * sport id and options through with one shared logger.
 */
using System.Threading.Channels;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Ably.Factories;

/// <summary>
/// Builds one publisher per fixture, each with its own acknowledgement channel.
/// </summary>
public sealed class AblyPublisherFactory : IAblyPublisherFactory
{
    private readonly AblyPublisher.Factory _publisherFactory;
    private readonly ILogger<AblyPublisher> _logger;

    public AblyPublisherFactory(AblyPublisher.Factory publisherFactory, ILogger<AblyPublisher> logger)
    {
        _publisherFactory = publisherFactory;
        _logger = logger;
    }

    public IAblyPublisher Create(string fixtureId, int? sportId, IOptions<AblyConfig> options)
    {
        // A fresh unbounded channel per call keeps each publisher's publish-finished notifications
        // apart from every other fixture's.
        return _publisherFactory(fixtureId, sportId, options, Channel.CreateUnbounded<MessagePublishFinished>(), _logger);
    }
}
