/*
 * Disposable contract for sending one string-keyed, string-valued message to a named topic and
 * awaiting its delivery result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Confluent.Kafka;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;

public interface IKafkaProducer: IDisposable
{
    Task<DeliveryResult<string, string>> ProduceAsync(string topic, Message<string, string> message, CancellationToken cancellationToken = default);
}
