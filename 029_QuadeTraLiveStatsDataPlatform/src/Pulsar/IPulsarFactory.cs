/*
 * Creates Pulsar consumers and producers over raw byte arrays, each built from its own context
 * type. Heartbeat producers have their own method and context, separate from ordinary producers.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using Pulsar.Client.Api;

namespace QuadeTra.LiveStats.DataPlatform.Pulsar;

public interface IPulsarFactory
{
    Task<IConsumer<byte[]>> CreateConsumerAsync(PulsarFactoryConsumerContext context);

    Task<IProducer<byte[]>> CreateProducerAsync(PulsarFactoryProducerContext context);

    Task<IProducer<byte[]>> CreateHeartbeatProducerAsync(PulsarFactoryHeartbeatContext context);
}
