namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    /// <summary>
    /// Steps of a re-stream run: Started and Finished for the whole run, the others for one game.
    /// </summary>
    public enum ReStreamState
    {
        Started,
        GameChecksFailed,
        GameInProgress,
        GameInProgressStatusUpdate,
        GameSuccess,
        GameFailed,
        Finished
    }
}
