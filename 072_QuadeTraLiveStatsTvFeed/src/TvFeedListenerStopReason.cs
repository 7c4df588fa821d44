namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Reason a TV Feed listener was stopped.
    /// </summary>
    public enum TvFeedListenerStopReason
    {
        /// <summary>
        ///     Unspecified.
        /// </summary>
        Unspecified,

        /// <summary>
        ///     Programmatically shut down.
        /// </summary>
        User,

        /// <summary>
        ///     An error occurred with the underlying socket.
        /// </summary>
        SocketError,

        /// <summary>
        ///     We are being disposed.
        /// </summary>
        Disposing,

        /// <summary>
        ///     An error occurred.
        /// </summary>
        Error
    }
}
