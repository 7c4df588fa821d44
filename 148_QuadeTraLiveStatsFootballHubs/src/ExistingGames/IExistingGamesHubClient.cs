/*
 * Client callbacks that receive the existing-games list, a finished post-game edit's fixture id,
 * and the error text of a failed edit.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames
{
    public interface IExistingGamesHubClient
    {
        Task OnExistingGamesUpdated(ExistingGame[] games);

        Task OnPostGameEditFinished(string fixtureId);

        Task OnPostGameEditsErrorOccurred(string errorText, string exceptionText);
    }
}
