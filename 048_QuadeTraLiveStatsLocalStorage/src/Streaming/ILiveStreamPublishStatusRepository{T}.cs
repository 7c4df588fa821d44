namespace QuadeTra.LiveStats.LocalStorage.Streaming
{
    /// <summary>
    /// Repository for saving the current publish status per fixtures.
    /// </summary>
    public interface ILiveStreamPublishStatusRepository<T> where T : LiveStreamPublishStatus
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
