/*
 * Builds string-keyed, string-valued producers over SSL, either from the injected configuration or
 * from a connection string passed directly to the static overload.
 */
using Confluent.Kafka;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using QuadeTra.LiveStats.RemoteData.Kafka.Models;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Services;

public class KafkaProducerFactory : IKafkaProducerFactory
{
    private readonly KafkaConfig _config;

    public KafkaProducerFactory(IOptions<KafkaConfig> options)
    {
        _config = options.Value;
    }
    
    public IProducer<string, string> Create()
    {
        return Create(_config.ConnectionString);
    }
    
    public static IProducer<string, string> Create(string connectionString)
    {
        // Idempotence lets the broker drop duplicates caused by retries, and the consistent-random
        // partitioner sends each non-null key to a fixed partition while spreading null-keyed
        // messages at random.
        var producerConfig = new ProducerConfig
        {
            BootstrapServers = connectionString,
            SecurityProtocol = SecurityProtocol.Ssl,
            EnableIdempotence = true,
            Partitioner = Partitioner.ConsistentRandom
        };
        
        return new ProducerBuilder<string, string>(producerConfig).Build();
    }
}
