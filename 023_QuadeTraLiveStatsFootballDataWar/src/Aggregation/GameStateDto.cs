namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    /// <summary>
    /// The game's state as the live stream reports it, set as the status messages are logged.
    /// </summary>
    public enum GameStateDto
    {
        SetupCompleted,
        InProgress,
        PeriodBreak,
        Finished,
        Completed,
        Abandoned
    }
}
