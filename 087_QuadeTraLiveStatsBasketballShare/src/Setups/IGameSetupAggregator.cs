/*
 * Returns the aggregated setup value for the fixture with the given id.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;

public interface IGameSetupAggregator
{
    GameSetupValue GetAggregatedValue(string fixtureId);
}
