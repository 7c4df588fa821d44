/*
 * Contract for building a Confluent Kafka admin client, which KafkaAdmin calls in its constructor.
 */
using Confluent.Kafka;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;

public interface IKafkaAdminClientFactory
{
    IAdminClient Create();
}
