/*
 * Builds a new admin client on each Create call from the configured connection string, always over
 * SSL.
 */
using Confluent.Kafka;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using QuadeTra.LiveStats.RemoteData.Kafka.Models;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Services;

public class KafkaAdminClientFactory : IKafkaAdminClientFactory
{
    private readonly KafkaConfig _config;

    public KafkaAdminClientFactory(IOptions<KafkaConfig> options)
    {
        _config = options.Value;
    }

    public IAdminClient Create()
    {
        var adminConfig = new AdminClientConfig
        {
            BootstrapServers = _config.ConnectionString,
            SecurityProtocol = SecurityProtocol.Ssl,
            Acks = Acks.All
        };
        
        // Each call returns a fresh client that the caller owns and must dispose; KafkaAdmin does
        // this in its Dispose.
        return new AdminClientBuilder(adminConfig).Build();
    }
}
