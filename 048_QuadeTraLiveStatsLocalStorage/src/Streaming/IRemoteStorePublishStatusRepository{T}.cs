namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    /// <summary>
    /// Keyed by fixture id like the live stream repository, but it has no update event, so callers
    /// must poll with Get or GetAll to see changes.
    /// </summary>
    public interface IRemoteStorePublishStatusRepository<T> where T : RemoteStorePublishStatus
    {
        /// <summary>
        /// Fetch all statuses stored in the repository.
        /// </summary>
        /// <returns> all statuses stored in the repository</returns>
        T[] GetAll();

        /// <summary>
        /// Fetch a status previously stored.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        /// <returns>the status</returns>
        T Get(string fixtureId);

        /// <summary>
        /// Store the status into the repo.
        /// </summary>
        /// <param name="value">the status to store.</param>
        void Store(T value);

        /// <summary>
        /// Delete the status from repo.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        void Delete(string fixtureId);
    }
}
