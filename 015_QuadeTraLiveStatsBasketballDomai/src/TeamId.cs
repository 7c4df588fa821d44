namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Game actions use 0 when the team is not yet known.
    /// </summary>
    public enum TeamId
    {
        Unspecified = 0, // used when its impossible to know which team is playing: and NextJumpball/NextOpenground
        Team1 = 1,
        Team2 = 2
    }
}
