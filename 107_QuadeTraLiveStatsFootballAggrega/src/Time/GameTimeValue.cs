using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Football.Aggregators.Time
{
    /// <summary>
    /// Per-fixture game clock and the action, if any, that last set it.
    /// </summary>
    public sealed class GameTimeValue : AggregatedValueBase
    {
        public TimeSpan GameTime { get; private set; }

        /// <summary>
        /// When time is set from an action with variable setting, check which one to use in case of edits if its not the latest action setting time
        /// </summary>
        public int? ActionThatSetTime { get; private set; }

        internal void SetGameTime(TimeSpan newGameTime)
        {
            GameTime = newGameTime;
            // A plain clock update clears the owning action, so later edits of an older phase end
            // are ignored.
            ActionThatSetTime = null;
        }

        internal void SetGameTime(TimeSpan newGameTime, int actionIdThatIsChangingTime)
        {
            GameTime = newGameTime;
            ActionThatSetTime = actionIdThatIsChangingTime;
        }

        internal void ActionChangingTimeUpdated(TimeSpan newGameTime, int actionIdThatIsChangingTime)
        {
            // Edits of any other action, or after a plain update, leave the clock unchanged.
            if (ActionThatSetTime == actionIdThatIsChangingTime)
            {
                GameTime = newGameTime;
            }
        }
    }
}
