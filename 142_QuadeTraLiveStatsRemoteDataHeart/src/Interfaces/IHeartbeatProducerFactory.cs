/*
 * Builds a heartbeat producer for a fixture id and an optional sport id.
 */
namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;

public interface IHeartbeatProducerFactory
{
    IHeartbeatProducer Create(string fixtureId, int? sportId);
}
