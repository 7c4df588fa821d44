/*
 * Publishes repeated heartbeat messages for one fixture through a publisher that each instance
 * creates for itself. The overridden ProduceHeartbeatAsync loops until its token is cancelled.
 * Each pass builds a heartbeat stamped with the time and an expiry, serializes it to JSON and
 * publishes it with a time limit on the acknowledgement. Only acknowledged heartbeats are handed
 * back to the base through UpdateLastAcknowledgedHeartbeat. A failed publish is logged rather than
 * thrown, and each pass ends with a pause of the configured Period.
 */
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Extensions;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Contracts;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;

public sealed class AblyHeartbeatProducer : HeartbeatProducer
{
    private readonly string _fixtureId;
    private readonly string _sportId;
    private readonly ILogger<AblyHeartbeatProducer> _logger;
    private readonly AblyHeartbeatConfig _config;
    private readonly IAblyPublisher _producer;
    private readonly CancellationTokenSource _cancellationTokenSource;


    public AblyHeartbeatProducer(string fixtureId,
                                 int? sportId,
                                 ILogger<AblyHeartbeatProducer> logger,
                                 IOptions<AblyHeartbeatConfig> options,
                                 IAblyPublisherFactory producerFactory,
                                 TimeProvider timeProvider)
    : base(fixtureId, logger, options.Value, timeProvider)
    {
        _fixtureId = fixtureId;
        _logger = logger;
        _config = options.Value;
        // The publisher is built for this fixture and sport and belongs to this instance; Dispose
        // releases it.
        _producer = producerFactory.Create(fixtureId, sportId, options);
        _sportId = _config.GetSportId(sportId);
        _cancellationTokenSource = new();
    }

    protected override async Task ProduceHeartbeatAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                var now = TimeProvider.GetUtcNow();
                // Both times come from one reading of the clock: with an Expiration of 30 s, a
                // heartbeat sent at time T expires at T + 30 s.
                var heartbeat = new HeartbeatDto(_fixtureId, now.UtcDateTime, now.UtcDateTime + _config.Expiration);
                // A new id for each attempt lets the error log below tie a failed acknowledgement
                // to a single publish.
                string messageId = "H-" + Guid.NewGuid();
                using var cts  = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // The linked source stops the wait for acknowledgement at AcknowledgementTimeout
                // or when the loop token is cancelled, whichever comes first.
                cts.CancelAfter(_config.AcknowledgementTimeout);
                var messageFinished = await _producer.Publish(_fixtureId,
                                                              _sportId,
                                                              _config.Source,
                                                              JsonConvert.SerializeObject(heartbeat, Serializer.DefaultSettings),
                                                              cts.Token,
                                                              messageId);

                // A null result and a result not marked Succeeded are both logged, and in either
                // case the last acknowledged heartbeat is left unchanged.
                if (messageFinished is not null && messageFinished.Succeeded)
                {
                    UpdateLastAcknowledgedHeartbeat(heartbeat);
                }
                else
                {
                    _logger.LogError("[{fixtureId}] Ably heartbeat {messageId} acknowledgement did not succeed.", _fixtureId, messageId);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the publish is logged here, including any cancellation caused
                // by the acknowledgement timeout, and the loop goes on to the next period.
                _logger.LogError(ex, "[{fixtureId}] Ably heartbeat producing failed.", _fixtureId);
            }

            // The delay waits on the instance's own token source, not on the method's token, so a
            // cancelled method token is noticed by the loop check after the delay ends.
            await Task.Delay(_config.Period, _cancellationTokenSource.Token);
        }
    }

    /// <summary>
    /// Base disposal runs before the publisher is released; when disposing is false, nothing is
    /// done.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Dispose(true);
            _producer.Dispose();
        }
    }
}
