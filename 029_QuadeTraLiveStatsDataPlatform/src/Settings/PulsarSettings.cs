/*
 * Configuration for the Pulsar client, the schema registry and the topics; every property must be
 * set at initialization, though the timeouts may be given as null.
 */
namespace QuadeTra.LiveStats.DataPlatform.Settings;

public sealed record PulsarSettings : DataPlatformSettings
{
    public required string ServiceUrl { get; init; }

    /// <summary>
    /// Base URL of the schema registry that PulsarSerializer connects to with bearer
    /// authentication.
    /// </summary>
    public required string SchemaRegistryUrl { get; init; }

    /// <summary>
    /// Controls how ConsumerTopic and ProducerTopic are rewritten before they are used as the topic
    /// in schema-registry serialization contexts.
    /// </summary>
    public required SchemaNameNormalizationForm SchemaNameNormalizationForm { get; init; }

    public required string ConsumerTopic { get; init; }

    public required string[] ConsumerSources { get; init; }

    public required string ProducerTopic { get; init; }

    public required BatchingSettings ProducerBatchingSettings { get; init; }

    public required string HeartbeatTopic { get; init; }

    public required BatchingSettings HeartbeatBatchingSettings { get; init; }

    public required bool IsSubscriptionResetEnabled { get; init; }

    public required TimeSpan SubscriptionResetTimeOffset { get; init; }
    
    public required string SubscriptionNamePrefix { get; init; }

    public required ClientCredentialsOptions ClientCredentialsOptions { get; init; }

    public required bool IsPulsarClientLoggingEnabled { get; init; }

    public required TimeSpan? OperationTimeout { get; init; }

    public required TimeSpan? MessageSendTimeout { get; init; }

    public required TimeSpan? HeartbeatSendTimeout { get; init; }
}
