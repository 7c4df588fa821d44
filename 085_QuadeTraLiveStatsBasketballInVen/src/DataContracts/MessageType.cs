namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Member names are the wire codes of feed message kinds, so renaming a member changes the code
    /// it stands for.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Status message.
        /// </summary>
        st,

        /// <summary>
        /// Seen Message
        /// </summary>
        se,

        /// <summary>
        /// Action.
        /// </summary>
        ac,

        /// <summary>
        /// Matchinfo.
        /// </summary>
        mi,

        /// <summary>
        /// Team lineup.
        /// </summary>
        te,

        /// <summary>
        /// Officials list.
        /// </summary>
        of,

        /// <summary>
        /// Shoot-up and other startups.
        /// </summary>
        su,

        /// <summary>
        /// Box score.
        /// </summary>
        box,

        /// <summary>
        /// Playbyplay.
        /// </summary>
        pbp,

        /// <summary>
        /// Clock status.
        /// </summary>
        cs,

        /// <summary>
        /// Startingdata
        /// </summary>
        sd,

        /// <summary>
        /// Score mutation
        /// </summary>
        sc,

        /// <summary>
        /// Matchconfig
        /// </summary>
        cm
    }
}
