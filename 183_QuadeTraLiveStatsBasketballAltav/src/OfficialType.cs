namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Official roles for the domain, listed in the same order as the command OfficialType, so each
    /// value matches its counterpart by number.
    /// </summary>
    public enum OfficialType
    {
        /// <summary>
        /// Referee (main)
        /// </summary>
        Referee,
        /// <summary>
        /// Umpire
        /// </summary>
        Umpire,
        /// <summary>
        /// Commissioner (crew chief)
        /// </summary>
        Commissioner,
        /// <summary>
        /// Scorekeeper in charge
        /// </summary>
        Scorekeeper,
        /// <summary>
        /// Assistant Scorekeeper
        /// </summary>
        AsstScorekeeper,
        /// <summary>
        /// Timekeeper
        /// </summary>
        Timekeeper,
        /// <summary>
        /// Shot clock operator
        /// </summary>
        Operator24
    }
}
