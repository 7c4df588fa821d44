/*
 * Creates a game controller per fixture, in normal or test mode.
 */
namespace QuadeTra.LiveStats.GameServer
{
    public interface IGameControllerFactory
    {
        IGameController Create(string fixtureId);
        IGameController CreateInTestMode(string fixtureId);
    }
}
