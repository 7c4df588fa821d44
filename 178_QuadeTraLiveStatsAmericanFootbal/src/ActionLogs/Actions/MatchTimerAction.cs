using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    /// <summary>
    /// Base of the game clock actions the log keeps for its own timing; the action log aggregator
    /// leaves them out of its added, updated and deleted notifications.
    /// </summary>
    public abstract class MatchTimerAction : GameAction
    {
        protected MatchTimerAction(Guid id, Guid? driveId) : base(id, driveId)
        {
        }
    }
}
