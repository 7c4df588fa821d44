namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Reasons the start of a match was delayed; Unspecified is zero and is the default.
    /// </summary>
    public enum MatchStartDelayReason
    {
        Unspecified,
        /// <summary>
        /// Previous game overtime (5.2)
        /// </summary>
        PreviousGame,
        /// <summary>
        /// Team late (1)
        /// </summary>
        TeamLate,
        /// <summary>
        /// Game starts early
        /// </summary>
        Early
    }
}
