/*
 * Turns one team's fouls in a fixture into simplified per-person lists.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public interface ISimplifiedFoulCalculator
{
    TeamSimplifiedFouls CalculateFouls(string fixtureId, Foul[] teamFouls);
}
