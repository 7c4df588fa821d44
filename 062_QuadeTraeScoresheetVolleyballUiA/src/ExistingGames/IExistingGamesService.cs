/*
 * Contract for reading the locally stored games.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;

public interface IExistingGamesService
{
    LocalGame[] GetGames();
}
