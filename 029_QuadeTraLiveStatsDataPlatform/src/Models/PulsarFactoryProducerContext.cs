/*
 * Adds no members; PulsarPublisher passes it to CreateProducerAsync with the fixture id set.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record PulsarFactoryProducerContext : PulsarFactoryContext
{
}
