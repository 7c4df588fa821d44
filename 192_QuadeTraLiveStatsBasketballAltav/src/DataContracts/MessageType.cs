namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    /// <summary>
    /// No DataContract or EnumMember, so member names are used as they are; the lowercase short
    /// names are the codes and must not be renamed.
    /// </summary>
    public enum MessageType {
        // Start
        st,
        // Stop
        se,
        // Action
        ac,
        // Match Info
        mi,
        // Team
        te,
        //Official
        of,
        //Substitution
        su,
        //Box score
        box,
        //Play By Play
        pbp,
        //Client Status
        cs,
        //Scoreboard Data
        sd,
        //Score Corrections
        sc
    }
}
