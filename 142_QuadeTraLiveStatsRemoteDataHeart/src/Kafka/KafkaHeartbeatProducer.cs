/*
 * Sends heartbeats for one fixture over Kafka. Start first creates the fixture's topic, then lets
 * the base class launch its loops. Every Period the production loop serializes a HeartbeatDto to
 * JSON and sends it, keyed by the topic name. Only heartbeats the broker reports as Persisted
 * become the last acknowledged heartbeat, and that heartbeat drives the base class's Alive/Lost
 * reporting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Confluent.Kafka;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Kafka.Helpers;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Kafka;

public class KafkaHeartbeatProducer : HeartbeatProducer
{
    private readonly KafkaHeartbeatConfig _config;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly string _topic;
    private readonly string _fixtureId;

    private readonly IKafkaAdmin _kafkaAdmin;
    private readonly ILogger<KafkaHeartbeatProducer> _logger;
    private readonly IKafkaProducer _producer;
    private readonly TimeProvider _timeProvider;
    
    public KafkaHeartbeatProducer(
        string fixtureId,
        IOptions<KafkaHeartbeatConfig> options,
        IKafkaAdmin kafkaAdmin,
        ILogger<KafkaHeartbeatProducer> logger,
        IKafkaProducer producer,
        TimeProvider timeProvider) : base(fixtureId, logger, options.Value, timeProvider)
    {
        _fixtureId = fixtureId;
        _kafkaAdmin = kafkaAdmin;
        _logger = logger;
        _producer = producer;
        _config = options.Value;
        _timeProvider = timeProvider;
        _cancellationTokenSource = new CancellationTokenSource();
        // The topic name is built once and also serves as every message key.
        _topic = TopicHelper.BuildTopic(_config.TopicPrefix, fixtureId);
    }

    public override async Task StartHeartbeatAsync()
    {
        // If topic creation throws, the base start never runs and no loops are launched.
        await _kafkaAdmin.CreateTopicAsync(_topic);
        await base.StartHeartbeatAsync();
    }

    protected override async Task ProduceHeartbeatAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                _logger.LogDebug("Producing heartbeat for fixture {0}", _fixtureId);

                var now = _timeProvider.GetUtcNow();
                // With now = 12:00:00 and Expiration = 30 s, ExpiresAt is 12:00:30; with Period =
                // 10 s, the next persisted send pushes expiry to 12:00:40, so the state stays
                // Alive while sends keep succeeding.
                var heartbeat = new HeartbeatDto(_fixtureId, now.UtcDateTime, now.UtcDateTime + _config.Expiration);

                var message = new Message<string, string>
                {
                    Timestamp = Timestamp.Default,
                    Key = _topic,
                    Value = JsonConvert.SerializeObject(heartbeat)
                };

                var deliveryResult = await _producer.ProduceAsync(_topic, message, cancellationToken);
                
                // Any other status keeps the previous acknowledged heartbeat, which eventually
                // expires and turns the state Lost.
                if(deliveryResult.Status == PersistenceStatus.Persisted)
                {
                    UpdateLastAcknowledgedHeartbeat(heartbeat);
                }

                _logger.LogDebug("Heartbeat produced for fixture {0}", _fixtureId);
            }
            catch (Exception e)
            {
                // Send failures are only logged; the loop retries after the delay, and a failing
                // broker shows up only as a later Lost state.
                _logger.LogError(e, e.Message);
            }

            // The delay sits outside the try, so cancellation here ends the loop; it also follows
            // failed attempts, which keeps retries one Period apart.
            await Task.Delay(_config.Period, cancellationToken);
        }
    }
}
