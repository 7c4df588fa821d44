/*
 * Creates the publish service for a single fixture id.
 */
namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IRemoteDataPublishServiceFactory
{
    IRemoteDataPublishService Create(string fixtureId);
}
