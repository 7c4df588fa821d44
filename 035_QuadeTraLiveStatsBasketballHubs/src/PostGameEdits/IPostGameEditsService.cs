/*
 * Contract for opening an existing fixture for post-game edits and later submitting those edits,
 * both asynchronously.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits
{
    public interface IPostGameEditsService
    {
        Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId);
        Task SubmitPostGameEdits(string fixtureId);
    }
}
