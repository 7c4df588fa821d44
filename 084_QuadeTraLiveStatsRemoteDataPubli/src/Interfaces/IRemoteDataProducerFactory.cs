/*
 * Creates a producer bound to one fixture and an optional sport.
 */
namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IRemoteDataProducerFactory
{
    IRemoteDataProducer Create(string fixtureId, int? sportId);
}
