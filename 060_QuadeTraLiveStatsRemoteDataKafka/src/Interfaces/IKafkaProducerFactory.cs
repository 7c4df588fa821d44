/*
 * Contract for building a string-keyed, string-valued Confluent producer, which KafkaProducer
 * calls in its constructor.
 */
using Confluent.Kafka;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;

public interface IKafkaProducerFactory
{
    IProducer<string, string> Create();
}
