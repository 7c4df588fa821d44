namespace QuadeTra.LiveStats.Football.Domain.State
{
    /// <summary>
    /// What holds the game up, if anything.
    /// </summary>
    public enum DelayType
    {
        NoDelay,
        Interruption,
        Delay
    }
}
