/*
 * Wraps a Pulsar heartbeat producer for one fixture. It opens the producer through the Pulsar
 * factory, sends a pulse every Period until cancelled, and reports whether the producer is
 * connected. InitializeAsync only opens a producer; StartPulsingAsync opens its own and runs the
 * send loop. StartPulsingAsync releases the producer on every exit, and InitializeAsync does so
 * when opening fails. After either, IsConnectedAsync returns false.
 */
using QuadeTra.LiveStats.DataPlatform.Contracts;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Pulsar;

using Microsoft.Extensions.Logging;

using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeat : IAsyncDisposable
{
    Task InitializeAsync(string fixtureId, CancellationToken cancellationToken);

    Task StartPulsingAsync(HeartbeatContext context, CancellationToken cancellationToken);

    Task<bool> IsConnectedAsync();
}

public sealed class PulsarHeartbeat : IDataPlatformHeartbeat
{
    private readonly ILogger<PulsarHeartbeat> _logger;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly IDataPlatformHeartbeatZoneKeyProvider _heartbeatKeyProvider;
    private readonly TimeProvider _timeProvider;

    private IProducer<byte[]>? _producer;

    public PulsarHeartbeat(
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

    /// <summary>
    /// Failures are logged and swallowed, not thrown, so the caller sees them only as
    /// IsConnectedAsync returning false.
    /// </summary>
    public async Task InitializeAsync(string fixtureId, CancellationToken cancellationToken)
    {
        try
        {
            var producer = await _pulsarFactory.CreateHeartbeatProducerAsync(
                new PulsarFactoryHeartbeatContext {
                    FixtureId = fixtureId
                }
            );

            _producer = producer;

            _logger.LogInformation(
                "[{fixtureId}] Pulsar heartbeat producer initialized.",
                fixtureId
            );
        }
        catch (Exception e)
        {
            _logger.LogError(
                e,
                "[{fixtureId}] Error while initializing pulsar heartbeat producer.",
                fixtureId
            );

            await DisposeAsync();
        }
    }

    /// <summary>
    /// The zone key is built once per run and reused for every pulse. Each iteration reads the
    /// current UTC time from the injected TimeProvider and then waits Period. With a 5-second
    /// Period, pulses go out about every 5 seconds plus send time.
    /// </summary>
    public async Task StartPulsingAsync(HeartbeatContext context, CancellationToken cancellationToken)
    {
        var fixtureId = context.FixtureId;

        try
        {
            var producer = await _pulsarFactory.CreateHeartbeatProducerAsync(
                new PulsarFactoryHeartbeatContext {
                    FixtureId = fixtureId
                }
            );

            _producer = producer;

            _logger.LogInformation(
                "[{fixtureId}] Pulsar heartbeat producer was created.",
                fixtureId
            );

            var key = _heartbeatKeyProvider.CreateHeartbeatKey(context);

            while (!cancellationToken.IsCancellationRequested)
            {
                var actualTimeUtc = _timeProvider.GetUtcNow();

                // A failed send is only logged and returns null, so the loop goes on to the next
                // pulse.
                await _producer.SendHeartbeatPulseAsync(
                    key,
                    context,
                    actualTimeUtc,
                    _logger,
                    cancellationToken
                );

                // Cancellation during the delay throws OperationCanceledException, which leaves
                // the loop through the catch below.
                await Task.Delay(context.Period, cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation(
                "[{fixtureId}] Pulsar heartbeat was cancelled.",
                fixtureId
            );
        }
        catch (Exception e)
        {
            _logger.LogError(
                e,
                "[{fixtureId}] Error while pulsing pulsar heartbeat.",
                fixtureId
            );

            // Rethrown so the retry policy that wraps this call in the service sees the failure.
            throw;
        }
        finally
        {
            _logger.LogInformation(
                "[{fixtureId}] Pulsar heartbeat was stopped.",
                fixtureId
            );

            // Runs on every exit path, so once pulsing stops the producer is released and
            // IsConnectedAsync reports false.
            await DisposeAsync();
        }
    }

    public async Task<bool> IsConnectedAsync()
    {
        if (_producer is null)
        {
            return false;
        }

        return await _producer.IsConnected();
    }

    /// <summary>
    /// Nulls the field after disposal, so a second call does nothing.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_producer is not null)
        {
            await _producer.DisposeAsync();

            _producer = null;
        }
    }
}
