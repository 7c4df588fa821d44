namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
    /// <summary>
    /// The state shown for one output connection.
    /// </summary>
    public enum OutputStatusViewModel
    {
        Stopped,
        Running,
        Disabled,
        Failing
    }
}
