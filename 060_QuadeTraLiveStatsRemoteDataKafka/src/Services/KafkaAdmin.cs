/*
 * Creates a Kafka topic only when the cluster's metadata does not already list it. It uses one
 * admin client, built by the factory when the object is constructed and released on Dispose. The
 * public overload fixes the topic settings, and the internal overload runs the existence check,
 * the create call and the logging. Any failure is logged and then rethrown to the caller.
 */
using System.Linq;
using Confluent.Kafka;
using Confluent.Kafka.Admin;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Services;

public class KafkaAdmin : IKafkaAdmin, IDisposable
{
    private readonly ILogger<KafkaAdmin> _logger;
    private readonly IAdminClient _client;

    public KafkaAdmin(ILogger<KafkaAdmin> logger, IKafkaAdminClientFactory adminClientFactory)
    {
        _logger = logger;
        _client = adminClientFactory.Create();
    }
    
    public async Task CreateTopicAsync(string topic)
    {
        // Every topic made through this method gets two replicas and one partition, so the create
        // succeeds only on a cluster with at least two brokers.
        var s = new TopicSpecification { Name = topic, ReplicationFactor = 2, NumPartitions = 1 };
        await CreateTopicAsync(s);
    }
    
    internal async Task CreateTopicAsync(TopicSpecification topicSpec)
    {
        try
        {
            // Metadata is fetched with a five-second limit, and any exception from this call falls
            // to the general catch below.
            var metaData = _client.GetMetadata(TimeSpan.FromSeconds(5));
            var topic = metaData.Topics.FirstOrDefault(t => t.Topic == topicSpec.Name);
            if (topic == null)
            {
                await _client.CreateTopicsAsync(new [] { topicSpec });
                _logger.LogInformation("Topic {0} created.", topicSpec.Name);
            }
            else
            {
                _logger.LogInformation("Topic {0} already exists.", topicSpec.Name);
            }
        }
        catch (CreateTopicsException ex)
        {
            // Only the first result's reason is logged, since the request holds a single topic.
            _logger.LogError(ex, "Failed to create topic {0} with reason {1}.", topicSpec.Name, ex.Results[0]?.Error.Reason);
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create topic {0}.", topicSpec.Name);
            throw;
        }
    }
    
    public void Dispose()
    {
        _client?.Dispose();
    }
}
