/*
 * Returns an integer person id for each call, given the fixture id.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public interface IPersonIdGenerator
    {
        int GenerateNextId(string fixtureId);
    }
}
