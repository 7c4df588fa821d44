/*
 * Contract for building a game descriptor from a fixture id and announcing later descriptor
 * changes through an event that passes the new descriptor.
 */
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;


namespace QuadeTra.LiveStats.GameServer.ActiveGamesTracking
{
    public delegate void FixtureDescriptorUpdatedEventHandler(GameDescriptorDto descriptor);

    public interface IGameDescriptorProvider
    {
        event FixtureDescriptorUpdatedEventHandler GameDescriptorUpdated;
        GameDescriptorDto CreateGameDescriptor(string fixtureId);
    }
}
