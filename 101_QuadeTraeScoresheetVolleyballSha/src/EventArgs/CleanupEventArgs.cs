/*
 * Cleanup event arguments, built from a fixture id, correlation id, time, event type and
 * rebootstrapping flag, not from an event.
 */
using System;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs
{
    public class CleanupEventArgs : BaseEventArgs
    {
        public CleanupEventArgs(string fixtureId, Guid correlationId, DateTime time, Type eventType, bool isRebootstrapping) :
            base(fixtureId, correlationId, time, eventType, isRebootstrapping)
        {
        }
    }
}
