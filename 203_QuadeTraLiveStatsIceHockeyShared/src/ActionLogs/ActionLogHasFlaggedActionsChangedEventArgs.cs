/*
 * Immutable value holding a fixture id, a correlation id and the new yes/no answer to whether that
 * fixture's action log contains any flagged actions.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public class ActionLogHasFlaggedActionsChangedEventArgs
    {
        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public bool ActionLogHasFlaggedActions { get; }

        public ActionLogHasFlaggedActionsChangedEventArgs(string fixtureId, Guid correlationId, bool actionLogHasFlaggedActions)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            ActionLogHasFlaggedActions = actionLogHasFlaggedActions;
        }
    }
}
