namespace QuadeTra.LiveStats.Football.Shared.Notifications
{
    /// <summary>
    /// Kind of a notification shown to the user.
    /// </summary>
    public enum NotificationType
    {
        Error,
        Validation
    }
}
