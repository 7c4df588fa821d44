/*
 * Adds no members to the base context, so only its type sets it apart.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record PulsarFactoryHeartbeatContext : PulsarFactoryContext
{
}
