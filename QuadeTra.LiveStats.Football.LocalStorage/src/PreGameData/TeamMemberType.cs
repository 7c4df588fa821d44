namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    /// <summary>
    /// Team staff roles; Staff and ReserveTeam come from older pre-match data.
    /// </summary>
    public enum TeamMemberType
    {
        Coach,
        AssistantCoach,
        Staff,
        ReserveTeam
    }
}
