/*
 * Declares the single client callback, which receives the complete current list of existing games.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames
{
    public interface IExistingGamesHubClient
    {
        Task OnExistingGamesUpdated(ExistingGame[] games);
    }
}
