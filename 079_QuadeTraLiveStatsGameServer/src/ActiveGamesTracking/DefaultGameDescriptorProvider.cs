/*
 * Builds game descriptors that carry only the fixture id. Its update event keeps no handlers, so
 * subscribers are never called back.
 */
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;


namespace QuadeTra.LiveStats.GameServer.ActiveGamesTracking
{
    public sealed class DefaultGameDescriptorProvider : IGameDescriptorProvider
    {
        public event FixtureDescriptorUpdatedEventHandler GameDescriptorUpdated
        {
            // The accessors ignore the handler, so nothing is stored that could be raised later.
            add { }
            remove { }
        }

        public GameDescriptorDto CreateGameDescriptor(string fixtureId)
        {
            return new GameDescriptorDto(fixtureId);
        }
    }
}
