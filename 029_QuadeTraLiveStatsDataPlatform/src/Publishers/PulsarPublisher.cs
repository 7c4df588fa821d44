/*
 * Publishes standardized messages through one Pulsar byte-array producer that IPulsarFactory
 * creates lazily, either in InitializeAsync or on the first PublishAsync. The producer field is
 * the only mutable state. DisposeAsync releases it and sets it to null, so a later call builds a
 * new one. Send failures dispose the producer and rethrow, while initialization failures are
 * logged and swallowed.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using Microsoft.Extensions.Logging;
using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Publishers;

/// <summary>
/// Pulsar publisher for data platform.
/// </summary>
public sealed class PulsarPublisher : IDataPlatformPublisher
{
    private readonly ILogger<PulsarPublisher> _logger;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly TimeProvider _timeProvider;
    /// <summary>
    /// Null until first created and again after disposal; IsConnectedAsync reports false while it
    /// is null.
    /// </summary>
    private IProducer<byte[]>? _producer;

    #region Constructors

    public PulsarPublisher(ILogger<PulsarPublisher> logger, IPulsarFactory pulsarFactory, TimeProvider timeProvider)
    {
        _logger = logger;
        _pulsarFactory = pulsarFactory;
        _timeProvider = timeProvider;
    }

    #endregion

    #region Public Methods

    /// <inheritdoc />
    public async Task InitializeAsync(string fixtureId, CancellationToken cancellationToken)
    {
        try
        {
            _producer ??= await _pulsarFactory.CreateProducerAsync(new PulsarFactoryProducerContext
            {
                FixtureId = fixtureId
            });
            _logger.LogInformation("[{fixtureId}] Pulsar producer initialized.", fixtureId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{fixtureId}] Error while initializing pulsar producer.", fixtureId);
            // The failure is not rethrown, so the publisher is left with a null producer and
            // PublishAsync will try to create it again.
            await DisposeAsync();
        }
    }

    /// <inheritdoc />
    public async Task PublishAsync(StandardizedMessage message, CancellationToken cancellationToken)
    {
        try
        {
            _producer ??= await _pulsarFactory.CreateProducerAsync(new PulsarFactoryProducerContext
            {
                FixtureId = message.FixtureId
            });
            await _producer.SendMessageAsync(message, _timeProvider.GetUtcNow(), _logger, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("[{fixtureId}] Pulsar message sending was cancelled.", message.FixtureId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{fixtureId}] Error while sending pulsar message.", message.FixtureId);
            // Dropping the producer here means the next PublishAsync creates a fresh one before
            // sending.
            await DisposeAsync();
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<bool> IsConnectedAsync()
    {
        if (_producer is null)
        {
            return false;
        }

        return await _producer.IsConnected();
    }

    #endregion

    #region Dispose

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        if (_producer is not null)
        {
            await _producer.DisposeAsync();
            _producer = null;
        }
    }

    #endregion
}
