/*
 * Heartbeat timings for Kafka, plus the topic prefix that KafkaHeartbeatProducer combines with the
 * fixture id to name its topic.
 */
using System;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Kafka;

public class KafkaHeartbeatConfig : IHeartbeatConfig
{
    public string TopicPrefix { get; set; }

    public TimeSpan Period { get; set; }

    public TimeSpan Expiration { get; set; }

    public TimeSpan StopTimeout { get; set; }

    public KafkaHeartbeatConfig(string topicPrefix)
    {
        TopicPrefix = topicPrefix;
    }
}
