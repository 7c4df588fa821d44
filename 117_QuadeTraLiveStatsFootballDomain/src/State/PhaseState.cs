namespace QuadeTra.LiveStats.Football.Domain.State
{
    /// <summary>
    /// State of one period: set up, in progress, ended, then confirmed. Proposed, Live and Started
    /// stand for the same states as Pending and InProgress.
    /// </summary>
    public enum PhaseState
    {
        Pending,
        InProgress,
        Paused,
        Ended,
        Confirmed,

        Proposed = Pending,
        Live = InProgress,
        Started = InProgress
    }
}
