using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames.PostGameEditStrategies
{
    /// <summary>
    /// Implemented with and without a remote lock; both check the licence before any work.
    /// </summary>
    public interface IPostGameEditsHandlingStrategy
    {
        /// <summary>
        /// Fetches the game from remote storage and imports it locally for post game edits
        /// </summary>
        Task<GameTransferResultViewModel> OpenGameForPostGameEdits(string fixtureId);

        /// <summary>
        /// Submits post game edits to remote server
        /// </summary>
        Task SubmitPostGameEdits(string fixtureId);
    }
}
