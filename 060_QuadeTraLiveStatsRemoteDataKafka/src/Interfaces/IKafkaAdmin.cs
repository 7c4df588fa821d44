/*
 * Contract for creating a Kafka topic by name, implemented by KafkaAdmin.
 */
namespace QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;

public interface IKafkaAdmin
{
    Task CreateTopicAsync(string topic);
}
