namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// An action which can be optionally completed by a subsequent action.
    /// </summary>
    public interface ICompletableByAction
    {
        /// <summary>
        /// Set when a later action completes this one.
        /// </summary>
        bool IsCompletedByAction { get; set; }
    }
}
