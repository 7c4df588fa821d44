/*
 * Thin wrapper that forwards each message to one producer, which the factory creates at
 * construction. Messages still queued are flushed before that producer is disposed.
 */
using Confluent.Kafka;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Services;

public class KafkaProducer : IKafkaProducer
{
    private readonly IProducer<string, string> _producer;

    public KafkaProducer(IKafkaProducerFactory kafkaProducerFactory)
    {
        _producer = kafkaProducerFactory.Create();
    }

    public async Task<DeliveryResult<string, string>> ProduceAsync(string topic, Message<string, string> message, CancellationToken cancellationToken = default)
    {
        return await _producer.ProduceAsync(topic, message, cancellationToken);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Flush blocks until queued messages are sent, so they are not lost when the producer
            // is disposed.
            _producer.Flush();
            _producer?.Dispose();
        }
    }
    
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
