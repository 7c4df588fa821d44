using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public interface IRemoteDataStoreService
    {
        Task ImportFixture(string fixtureId, bool postGameEdits);

        Task SubmitPostGameEdits(string fixtureId, string lockKey);

        /// <summary>
        /// Reports whether the game exists, is finalized or locked, and whether this machine holds
        /// the lock.
        /// </summary>
        Task<RemoteGameStatus> GetGameStatus(string fixtureId);

        /// <summary>
        /// Creates a remote game with a new LockKey wherein all saves
        /// must be performed by a client that holds this new LockKey.
        /// Exception is thrown is game is currently locked by another machine.
        /// </summary>
        Task TakeControl(string fixtureId);
    }
}
