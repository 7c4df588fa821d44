/*
 * Contract for building the UI game model of a fixture.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;

public interface IGameViewModelProvider
{
    Game GetGame(string fixtureId);
}
