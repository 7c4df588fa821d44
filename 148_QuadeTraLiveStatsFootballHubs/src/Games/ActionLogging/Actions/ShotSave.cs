namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// Who saved a shot, if anyone.
    /// </summary>
    public enum ShotSave
    {
        NoSave,
        GoalKeeperSave,
        TeamSave
    }
}
