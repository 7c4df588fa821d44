/*
 * Sends fixture events to Kafka, using one topic per fixture built from the configured prefix and
 * the fixture id. CreateTopic asks the admin client to create that topic. ProduceEventAsync
 * serializes the event and writes it to the same topic. Failures while building or producing the
 * message are logged and swallowed, so the caller never sees them.
 */
using System;
using System.Threading.Tasks;
using Confluent.Kafka;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Kafka.Helpers;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Kafka;

public class KafkaEventProducer
{
    private readonly KafkaEventConfig _config;
    private readonly IKafkaProducer _producer;
    private readonly IKafkaAdmin _kafkaAdmin;
    private readonly ILogger<KafkaEventProducer> _logger;

    public KafkaEventProducer(KafkaEventConfig config, IKafkaProducer producer, IKafkaAdmin kafkaAdmin,
        ILogger<KafkaEventProducer> logger)
    {
        _config = config;
        _producer = producer;
        _kafkaAdmin = kafkaAdmin;
        _logger = logger;
    }

    public async Task CreateTopic(string fixtureId)
    {
        var topic = TopicHelper.BuildTopic(_config.TopicPrefix, fixtureId);

        await _kafkaAdmin.CreateTopicAsync(topic);
    }

    public async Task ProduceEventAsync(string fixtureId, Event message)
    {
        try
        {
            var topic = TopicHelper.BuildTopic(_config.TopicPrefix, fixtureId);

            _logger.LogDebug("Producing fixture Id {0}: sequence id: {1} event: {2}.", fixtureId, message.SequenceNo,
                message.GetType());

            // The key equals the topic name, so every message for a fixture shares one key.
            await _producer.ProduceAsync(topic, new Message<string, string>
            {
                Timestamp = Timestamp.Default,
                Key = topic,
                Value = JsonConvert.SerializeObject(message, typeof(Event), SerializerSettings.KafkaSerializerSettings)
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        // The 50 ms pause runs after every call, whether producing succeeded or failed.
        await Task.Delay(TimeSpan.FromMilliseconds(50));
    }
}
