/*
 * Creates IDataPlatformPublisher instances; the fixture is bound later through InitializeAsync.
 */
namespace QuadeTra.LiveStats.DataPlatform.Publishers;

public interface IDataPlatformPublisherFactory
{
    IDataPlatformPublisher Create();
}
