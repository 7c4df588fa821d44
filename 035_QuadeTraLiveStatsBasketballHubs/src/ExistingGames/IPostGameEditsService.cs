/*
 * Declares the two hub operations for post-game editing: opening a stored fixture for edits, and
 * submitting those edits.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    using System.Threading.Tasks;
    using QuadeTra.LiveStats.InstantMessaging.Client;

    public interface IPostGameEditsService
    {
        Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId);
        Task SubmitPostGameEdits(string fixtureId);
    }
}
