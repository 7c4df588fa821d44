/*
 * Builds a KafkaHeartbeatProducer for a fixture from dependencies injected once into the factory.
 * The instance Create forwards to the static overload, so both paths construct producers
 * identically. Every producer built by one factory instance shares its options, admin client,
 * Kafka producer and clock. Each call returns a new, unstarted producer, and starting, stopping
 * and disposing it is left to the caller.
 */
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using TimeProvider = System.TimeProvider;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Kafka;

public class KafkaHeartbeatProducerFactory : IHeartbeatProducerFactory
{
    private readonly IOptions<KafkaHeartbeatConfig> _options;
    private readonly ILogger<KafkaHeartbeatProducer> _logger;
    private readonly IKafkaAdmin _kafkaAdmin;
    private readonly IKafkaProducer _producer;
    private readonly TimeProvider _timeProvider;

    public KafkaHeartbeatProducerFactory(
        IOptions<KafkaHeartbeatConfig> options,
        ILogger<KafkaHeartbeatProducer> logger,
        IKafkaAdmin kafkaAdmin,
        IKafkaProducer producer,
        TimeProvider timeProvider)
    {
        _options = options;
        _logger = logger;
        _kafkaAdmin = kafkaAdmin;
        _producer = producer;
        _timeProvider = timeProvider;
    }

    public IHeartbeatProducer Create(string fixtureId, int? sportId)
    {
        return Create(fixtureId, _options, _logger, _kafkaAdmin, _producer, _timeProvider);
    }

    /// <summary>
    /// Static, so a producer can be built without a factory instance, given the same dependencies.
    /// </summary>
    public static IHeartbeatProducer Create(
        string fixtureId,
        IOptions<KafkaHeartbeatConfig> options,
        ILogger<KafkaHeartbeatProducer> logger,
        IKafkaAdmin kafkaAdmin,
        IKafkaProducer producer,
        TimeProvider timeProvider)
    {
        // The constructor takes the admin client before the logger, the reverse of this method's
        // parameter order.
        return new KafkaHeartbeatProducer(fixtureId, options, kafkaAdmin, logger, producer, timeProvider);
    }
}
