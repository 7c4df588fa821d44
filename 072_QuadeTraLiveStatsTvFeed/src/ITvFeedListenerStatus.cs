namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     The status of a TV Feed listener.
    /// </summary>
    public interface ITvFeedListenerStatus
    {
        /// <summary>
        ///     Gets a value indicating whether we are listening for a TCP connections.
        /// </summary>
        bool IsListening { get; }
    }
}
