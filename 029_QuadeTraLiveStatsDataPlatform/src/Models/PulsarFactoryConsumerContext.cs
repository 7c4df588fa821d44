/*
 * Extends the shared factory context with a required subscription identifier, type and mode from
 * the Pulsar client library; KeySharedPolicy is optional and may stay null.
 */
using Pulsar.Client.Api;
using Pulsar.Client.Common;

namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record PulsarFactoryConsumerContext : PulsarFactoryContext
{
    public required string SubscriptionIdentifier { get; init; }
    public required SubscriptionType SubscriptionType { get; init; }
    public required SubscriptionMode SubscriptionMode { get; init; }

    public KeySharedPolicy? KeySharedPolicy { get; init; }
}
