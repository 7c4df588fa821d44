using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;
using System.Threading.Tasks;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services
{
    /// <summary>
    /// Read side of the cloud store for a single fixture: the game itself, its current status, and
    /// handling of its lock.
    /// </summary>
    public interface IImportRemoteFixtureService
    {
        /// <summary>
        /// Get a game from the cloud.
        /// </summary>
        Task<LocalGame> GetRemoteGame(string fixtureId);

        /// <summary>
        /// Gets the status of the remote game: in progress, finalized, or locked.
        /// </summary>
        Task<RemoteGameStatus> GetRemoteGameStatus(string fixtureId);

        /// <summary>
        /// Forcibly remove the remote game lock.
        /// </summary>
        Task ForceLockRemoteGame(string fixtureId);
    }
}
