namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// An action which was a <see cref="IEffect.CausedByAction">result</see> of another action.
    /// </summary>
    internal interface IEffect
    {
        /// <summary>
        /// The action that led to this one.
        /// </summary>
        GameAction CausedByAction { get; set; }

        /// <summary>
        /// True when a causing action is set.
        /// </summary>
        bool IsCausedByAction { get; }
    }
}
