/*
 * Holds the prefix used to build Kafka topic names; it defaults to an empty string.
 */
namespace QuadeTra.LiveStats.RemoteData.Publisher.Kafka;

public class KafkaEventConfig
{
    public string TopicPrefix { get; set; } = string.Empty;

    public KafkaEventConfig()
    {
    }

    public KafkaEventConfig(string topicPrefix)
    {
        TopicPrefix = topicPrefix;
    }
}
