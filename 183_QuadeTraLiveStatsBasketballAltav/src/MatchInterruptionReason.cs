namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Reasons a match was interrupted; the numbers in brackets are rule references.
    /// </summary>
    public enum MatchInterruptionReason
    {
        /// <summary>
        /// Unspecified
        /// </summary>
        Unspecified,
        /// <summary>
        /// Equipment issue (15/16.2) 
        /// </summary>
        Equipment,
        /// <summary>
        /// Venue issue (1/3.2)
        /// </summary>
        Venue,
        /// <summary>
        /// Weather issue (1)
        /// </summary>
        Weather,
        /// <summary>
        /// Spectator interference (43)
        /// </summary>
        Spectator,
        /// <summary>
        /// Medical emergency (41.4)
        /// </summary>
        Medical
    }
}
