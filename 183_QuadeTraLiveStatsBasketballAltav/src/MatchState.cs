namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Match lifecycle states, numbered by order; NotStarted is zero, so a new fixture defaults to
    /// it.
    /// </summary>
    public enum MatchState
    {
        #region Description

        /// <summary>
        /// The game been created and not yet been started.
        /// </summary>

        #endregion
        NotStarted,
        /// <summary>
        /// The game setup has been completed and game is ready to start with the game ceremonies.
        /// </summary>
        PreGame,
        /// <summary>
        /// The game is in progress.
        /// </summary>
        InGame,
        /// <summary>
        /// The game has been cancelled.
        /// </summary>
        Cancelled,
        /// <summary>
        /// The game has finished.
        /// </summary>
        Finished,
        /// <summary>
        /// Results have been confirmed. Game is completed.
        /// </summary>
        Completed
    }
}
