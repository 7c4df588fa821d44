namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings
{
    /// <summary>
    /// Unlike the reports settings repository, this contract declares no update event and no
    /// GetAll, so stored settings can only be read one fixture at a time.
    /// </summary>
    public interface IInVenueFeedSettingsRepository<T> where T : InVenueFeedSettings
    {
        /// <summary>
        /// Fetch the in venue feed settings.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        /// <returns>the in venue feed settings</returns>
        T Get(string fixtureId);

        /// <summary>
        /// Store the in venue feed settings.
        /// </summary>
        /// <param name="inVenueFeedSettings">the in venue feed settings to save</param>
        void Store(T inVenueFeedSettings);

        /// <summary>
        /// Delete the in venue feed settings from repo.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        void Delete(string fixtureId);
    }
}
